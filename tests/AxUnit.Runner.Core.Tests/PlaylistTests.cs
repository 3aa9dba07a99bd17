/*
 * Checks that AxUnitPlaylistFactory chooses elements by the version attribute. Version 1, or no
 * version, reads Test elements and skips test-case. Version 2 reads test-case, with an optional
 * parameter, and skips Test.
 */
using System.Linq;
using AxUnit.Runner.Core.MetaData.Playlist;
using Xunit;

namespace AxUnit.Runner.Core.Tests
{
   public class PlaylistTests
   {
      static string[] Read(string xml)
         => AxUnitPlaylistFactory.ReadPlaylist(Files.Text(xml)).Tests.Select(t => $"{t.TestName}({t.Parameter})").ToArray();

      [Fact]
      public void Version1_ReadsTestElements()
      {
         Assert.Equal(new[] { "Test_A()", "Test_B()" },
            Read("<AxUnitPlaylist version=\"1.0\"><Test>Test_A</Test><Test>Test_B</Test><test-case>Test_C</test-case></AxUnitPlaylist>"));
      }

      [Fact]
      public void Version2_ReadsTestCasesWithAndWithoutParameter()
      {
         var playlist = AxUnitPlaylistFactory.ReadPlaylist(Files.Text(
            "<AxUnitPlaylist version=\"2.0\"><test-case parameter=\"5\">Test_A</test-case><test-case>Test_B</test-case><Test>Test_C</Test></AxUnitPlaylist>"));

         Assert.Equal(new[] { "Test_A(5)", "Test_B()" }, playlist.Tests.Select(t => $"{t.TestName}({t.Parameter})"));
         // Test names match regardless of case, but the parameter must match too, so an empty one
         // does not find Test_A(5).
         Assert.True(playlist.ContainsTestcase("test_a", "5"));
         Assert.False(playlist.ContainsTestcase("Test_A", ""));
      }

      [Fact]
      public void WithoutVersion_ReadsAsVersion1()
      {
         Assert.Equal(new[] { "Test_A()" }, Read("<AxUnitPlaylist><Test>Test_A</Test><test-case>Test_B</test-case></AxUnitPlaylist>"));
      }
   }
}
