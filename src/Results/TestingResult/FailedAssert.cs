/*
 * Describes one failed assertion reported by the controller: its assert id, its comparison type
 * and the two compared values as text. It also builds the message shown for the assertion.
 */
using System;
using System.Collections.Generic;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    public class FailedAssert
    {
        internal string LeftSideValue { get; set; }

        internal string RightSideValue { get; set; }

        internal ComparerType Comparer { get; set; }

        internal int AssertId { get; }

        public FailedAssert(int assertId, ComparerType comparerType, string leftSideValue, string rightSideValue)
        {
            this.AssertId = assertId;
            Comparer = comparerType;
            LeftSideValue = leftSideValue;
            RightSideValue = rightSideValue;
        }

        public string GetAssertMessage()
        {
            // When both values are empty strings nothing can be described, so a generic message is
            // returned whatever the comparer is.
            if (LeftSideValue == "" && RightSideValue == "")
                return "Assert Failed!";

            switch (Comparer)
            {
                case ComparerType.Equal:
                    return $"Expected {LeftSideValue} to be equal to {RightSideValue}";
                case ComparerType.NotEqual:
                    return $"Expected {LeftSideValue} to be not equal to {RightSideValue}";
                case ComparerType.GreaterThan:
                    return $"Expected {LeftSideValue} to be greater than {RightSideValue}";
                case ComparerType.LessThan:
                    return $"Expected {LeftSideValue} to be less than {RightSideValue}";
                // Any comparer other than the four handled here throws instead of giving a
                // message.
                default:
                    throw new Exception("FailedAssert could not create failedAssertMessage!");
            }
        }
    }
}
