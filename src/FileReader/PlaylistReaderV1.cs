/*
 * Builds a playlist from version 1 XML. Each Test element anywhere below the root adds its text as
 * a test name with an empty parameter. Elements with no text are skipped.
 */
using System.IO;
using System.Xml.Linq;

using AxUnit.Runner.Core.MetaData.Playlist;

namespace AxUnit.Runner.Core.FileReader
{
    public class PlaylistReaderV1
    {
        public static AxUnitPlaylist Read(Stream xmlStream)
        {
            var xml = XDocument.Load(xmlStream);

            var testCases = xml.Root.Descendants("Test");

            var result = new AxUnitPlaylist();

            foreach (var testNode in testCases)
            {
                // Value joins all the descendant text, so any nested markup is flattened into the
                // name.
                var testName = testNode.Value;

                if (!string.IsNullOrEmpty(testName))
                {
                    result.Tests.Add(new AxUnitPlaylistItem(testName));
                }
            }

            return result;
        }
    }
}
