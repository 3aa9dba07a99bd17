/*
 * Builds a playlist from version 2 XML. Each test-case element below the root gives its text as
 * the test name and its optional parameter attribute as the parameter. Elements with empty text
 * are dropped.
 */
using System.IO;
using System.Xml.Linq;

using AxUnit.Runner.Core.MetaData.Playlist;

namespace AxUnit.Runner.Core.FileReader
{
    public class PlaylistReaderV2
    {
        public static AxUnitPlaylist Read(Stream xmlStream)
        {
            var xml = XDocument.Load(xmlStream);

            var testCases = xml.Root.Descendants("test-case");

            var result = new AxUnitPlaylist();

            foreach (var testNode in testCases)
            {
                var testName  = testNode.Value;
                // A missing attribute becomes an empty string, the same default that version 1
                // items get.
                var parameter = testNode.Attribute("parameter")?.Value ?? string.Empty;

                if (!string.IsNullOrEmpty(testName))
                {
                    result.Tests.Add(new AxUnitPlaylistItem(testName, parameter));
                }
            }

            return result;
        }
    }
}
