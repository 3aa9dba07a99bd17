/*
 * Checks PackageResourceProvider on a zip of two sample files. Names come in entry order and
 * presence is tested by exact name. ReadResource returns what its callback returns. A missing name
 * throws ExpectedException with MetaDataFileNotFound.
 */
using System.IO;
using AxUnit.Runner.Core.FileReader;
using Xunit;

namespace AxUnit.Runner.Core.Tests
{
   public class PackageResourceProviderTests
   {
      [Fact]
      public void EnumeratesContainsAndReadsResources_MissingOneIsMetaDataFileNotFound()
      {
         var provider = new PackageResourceProvider(Files.Package(Files.Sample("TestCasesMeta.xml"), Files.Sample("CoverageMeta.xml")));

         Assert.Equal(new[] { "TestCasesMeta.xml", "CoverageMeta.xml" }, provider.EnumerateResources());
         Assert.True(provider.ContainsResource("CoverageMeta.xml"));
         Assert.False(provider.ContainsResource("Missing.xml"));
         Assert.Equal(File.ReadAllText(Files.Sample("CoverageMeta.xml")), provider.ReadResource("CoverageMeta.xml", s => new StreamReader(s).ReadToEnd()));

         var e = Assert.Throws<ExpectedException>(() => provider.ReadResource("Missing.xml", s => s.Length));
         Assert.Equal(ErrorCodes.MetaDataFileNotFound, e.ErrorCode);
      }
   }
}
