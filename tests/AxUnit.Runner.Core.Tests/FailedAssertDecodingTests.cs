/*
 * Checks how failed asserts are decoded from the controller's byte array. ArrayReader splits the
 * array into test sections and stops at a zero length. SectionReader_FailedAsserts turns each
 * assert's bytes into an id and a message.
 */
using System;
using System.Linq;
using AxUnit.Runner.Core.Results.TestingResult;
using Xunit;

namespace AxUnit.Runner.Core.Tests
{
   public class FailedAssertDecodingTests
   {
      [Fact]
      public void ArrayReader_ReadsTestSectionUntilZeroLength()
      {
         // Each length counts its own header: the section is 4 header bytes plus the 23-byte
         // subsection, giving 27, and the subsection is 3 header bytes plus 8 and 12 bytes of
         // asserts, giving 23.
         var array = new byte[]
         {
            0, 27, 0, 7,                                    // test section: length 27, test id 7
            1, 0, 23,                                       // failed-assert subsection, length 23
            0, 1, 1, 3, 0xFF, 0xFE, 0, 3,                   // assert 1: INT -2 equal to 3
            0, 2, 3, 10, 63, 192, 0, 0, 64, 16, 0, 0,       // assert 2: REAL 1.5 greater than 2.25
            0, 0, 0, 0, 0, 0
         };

         var failedTest = Assert.Single(new ArrayReader().Read(array));

         Assert.Equal(7, failedTest.TestId);
         Assert.Equal(new[] { 1, 2 }, failedTest.FailedAsserts.Select(a => a.AssertId));
         // The REAL values are interpolated, so the expected text follows the current culture's
         // decimal separator.
         Assert.Equal(new[] { "Expected -2 to be equal to 3", $"Expected {1.5f} to be greater than {2.25f}" },
            failedTest.FailedAsserts.Select(a => a.GetAssertMessage()));
      }

      [Fact]
      public void SectionReader_UnknownTypeHasEmptyValues_UnidentifiedTypeIdThrows()
      {
         var reader = new SectionReader_FailedAsserts();

         // An assert type the reader does not know still yields an assert, with the fallback
         // message.
         var unknown = Assert.Single(reader.ReadFailedAssertSection(new byte[] { 0, 4, 2, 0 }));
         Assert.Equal("Assert Failed!", unknown.GetAssertMessage());

         // A type id the reader cannot identify throws a plain Exception instead.
         Assert.Throws<Exception>(() => reader.ReadFailedAssertSection(new byte[] { 0, 4, 2, 18, 0, 0 }));
      }
   }
}
