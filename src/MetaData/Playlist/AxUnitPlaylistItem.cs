/*
 * A test name plus its parameter, which is empty unless one is given. Equals compares both values
 * ordinally and case-sensitively, unlike the playlist's case-insensitive lookups. GetHashCode uses
 * only TestName, so items that differ only in their parameter share a hash but are not equal.
 */
using System;

namespace AxUnit.Runner.Core.MetaData.Playlist
{
    public class AxUnitPlaylistItem
    {
        public string Parameter { get; }
        public string TestName { get; }

        public AxUnitPlaylistItem(string testName) 
        {
            TestName  = testName;
            Parameter = string.Empty;
        }

        public AxUnitPlaylistItem(string testName, string parameter) : this(testName)
        {
            Parameter = parameter;
        }

        public override bool Equals(object obj)
        {
            if (obj is AxUnitPlaylistItem item)
            {
                if (!item.TestName.Equals(TestName))
                {
                    return false;
                }

                if (!item.Parameter.Equals(Parameter))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return TestName.GetHashCode();
            }
        }
    }
}
