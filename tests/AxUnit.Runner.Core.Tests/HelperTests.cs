/*
 * Checks small helpers one by one: the parser of assert and test-case id lists, CLI option
 * descriptions, file and ping checks, test case status parsing, and chunking.
 */
using System.IO;
using System.Linq;
using System.Net;
using AxUnit.Runner.Core.Results.TestingResult;
using Xunit;

namespace AxUnit.Runner.Core.Tests
{
   public class HelperTests
   {
      [Fact]
      public void AssertParser_ReadsIdsPerAssertUntilCountZero()
      {
         // The list is read as an assert id, a count, then that many test case ids. 7, 2, 11, 12
         // and 8, 1, 13 give two asserts. Then 9 with count 0 ends parsing, so 10, 1, 14 is never
         // read.
         var parsed = AssertParser.Parse(new ushort[] { 7, 2, 11, 12, 8, 1, 13, 9, 0, 10, 1, 14 }).ToList();

         Assert.Equal(new ushort[] { 7, 8 }, parsed.Select(p => p.assertId));
         Assert.Equal(new ushort[] { 11, 12 }, parsed[0].testCaseIds);
         Assert.Equal(new ushort[] { 13 }, parsed[1].testCaseIds);
      }

      [Fact]
      public void CliOption_DescribesRequiredAndOptional()
      {
         Assert.Equal("If X is used, this parameter is [mandatory]: the IP", new CliOption("X", "i", "ip", true, "the IP", typeof(string), 0).GetDescription());
         // Without the leading argument, the name in the "If ... is used" text is left empty.
         Assert.Equal("If  is used, this parameter is [optional]: the IP", new CliOption("i", "ip", false, "the IP", typeof(string), 0).GetDescription());
      }

      [Fact]
      public void CheckFunctions_FindsOnlyExactNameAtTopLevel_PingsLoopback()
      {
         var dir = Directory.CreateTempSubdirectory();
         File.WriteAllText(Path.Combine(dir.FullName, "Data.xml"), "");
         File.WriteAllText(Path.Combine(dir.CreateSubdirectory("sub").FullName, "Other.xml"), "");
         var check = new CheckFunctions();

         Assert.True(check.FileInDirectoryExists(dir, "Data.xml"));
         // The match is case-sensitive and only the top level is searched, so neither the
         // lower-case name nor the file in sub is found.
         Assert.False(check.FileInDirectoryExists(dir, "data.xml"));
         Assert.False(check.FileInDirectoryExists(dir, "Other.xml"));
         Assert.True(check.PingIp(IPAddress.Loopback));
      }

      [Fact]
      public void TestCaseStatus_ParsesIgnoringCaseAndTellsExecuted()
      {
         Assert.Equal(TestCaseStatus.Failed, "failed".TestCaseStatusFromString());
         // Text matching no status gives ToBeExecuted instead of failing.
         Assert.Equal(TestCaseStatus.ToBeExecuted, "nonsense".TestCaseStatusFromString());
         Assert.True(TestCaseStatus.Passed.WasExecuted());
         Assert.True(TestCaseStatus.Failed.WasExecuted());
         Assert.False(TestCaseStatus.Skipped.WasExecuted());
      }

      [Fact]
      public void Chunk_SplitsFiveItemsByTwo()
      {
         // The last chunk holds the remainder.
         Assert.Equal(new[] { new[] { 1, 2 }, new[] { 3, 4 }, new[] { 5 } }, new[] { 1, 2, 3, 4, 5 }.Chunk(2).Select(c => c.ToArray()));
      }
   }
}
