/*
 * Parses the failed-asserts byte array read from the controller into FailedTest entries. The array
 * is a run of test sections, each opening with a big-endian two-byte length and test id and
 * followed by typed subsections; failed-assert payloads go to SectionReader_FailedAsserts for
 * decoding.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    public class ArrayReader
    {
        const int failedAssertSectionId = 1;

        private readonly SectionReader_FailedAsserts failedAssertReader = new SectionReader_FailedAsserts();

        public List<FailedTest> Read(byte[] array)
        {
            var result = new List<FailedTest>();

            var currentPosition = 0;
            while (currentPosition < array.Length)
            {
                // The length covers the whole section including its four header bytes; a zero
                // length ends parsing, so the unused zero tail of the fixed-size array is skipped.
                var testSectionLength = BinaryPrimitives.ReadUInt16BigEndian(new ReadOnlySpan<byte>(array, currentPosition, 2));
                if (testSectionLength == 0)
                    break;

                var testId = BinaryPrimitives.ReadUInt16BigEndian(new ReadOnlySpan<byte>(array, currentPosition + 2, 2));

                var nextSectionPosition = currentPosition + 4;
                while (nextSectionPosition < currentPosition + testSectionLength)
                {
                    // Each subsection has a one-byte type and a two-byte length that includes
                    // those three header bytes, so a length of 8 leaves a 5-byte payload.
                    var sectionTypeID = Convert.ToUInt16(array[nextSectionPosition]);
                    var sectionLength = BinaryPrimitives.ReadUInt16BigEndian(new ReadOnlySpan<byte>(array, nextSectionPosition + 1, 2));

                    var failedAsserts = new List<FailedAssert>();
                    if (sectionTypeID == failedAssertSectionId)
                    {
                        var failedAssertSection = new ReadOnlySpan<byte>(array, nextSectionPosition + 3, sectionLength - 3);
                        failedAsserts = failedAssertReader.ReadFailedAssertSection(failedAssertSection.ToArray());
                    }

                    // One FailedTest is added per subsection, and subsections of any other type
                    // give an empty assert list.
                    result.Add(new FailedTest(testId, failedAsserts));

                    nextSectionPosition += sectionLength;
                }
                currentPosition += testSectionLength;
            }
            return result;
        }
    }
}
