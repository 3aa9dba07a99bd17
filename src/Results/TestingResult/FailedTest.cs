/*
 * Holds a test id and its failed asserts; a null list given to the constructor becomes an empty
 * one, so FailedAsserts starts out non-null.
 */
using System.Collections.Generic;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    public class FailedTest
    {
        public ushort TestId { get; }
        public List<FailedAssert> FailedAsserts { get;  set; }

        public FailedTest(ushort testId, List<FailedAssert> failedAsserts)
        {
            TestId = testId;
            if (failedAsserts == null)
                FailedAsserts = new List<FailedAssert>();
            else
                FailedAsserts = failedAsserts;
        }
    }
}
