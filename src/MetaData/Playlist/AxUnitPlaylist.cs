/*
 * Holds the tests chosen for a run, or, through IsAllRunningPlaylist, marks a run of all tests.
 * The lookups compare ordinally and ignore case, so Test_A matches test_a. ContainsTest ignores
 * the parameter, while ContainsTestcase needs both the name and the parameter to match. Neither
 * lookup reads the all-tests flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxUnit.Runner.Core.MetaData.Playlist
{
    public sealed class AxUnitPlaylist
    {
        public AxUnitPlaylist()
        {
            IsAllRunningPlaylist = false;
            Tests = new List<AxUnitPlaylistItem>();
        }

        public AxUnitPlaylist(bool runAllTests) : this()
        {
            IsAllRunningPlaylist = runAllTests;
        }

        public bool IsAllRunningPlaylist { get; }

        public List<AxUnitPlaylistItem> Tests { get; }

        public bool ContainsTest(string testName) => Tests.Any(tc => StringComparer.OrdinalIgnoreCase.Equals(tc.TestName,  testName));
        public bool ContainsTestcase(string testName, string parameter) => Tests.Any(tc => StringComparer.OrdinalIgnoreCase.Equals(tc.TestName, testName) && StringComparer.OrdinalIgnoreCase.Equals(tc.Parameter, parameter));
    }
}
