/*
 * Carries one function's coverage outcome, with one TracePointResult per trace point, copied into
 * a list at construction. CalculateCoveragePercentage divides covered trace points by all trace
 * points. ToString renders a multi-line text dump of each trace point's covered flag and its
 * locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxUnit.Runner.Core.Results.Coverage
{
    public class CoverageResult
    {
        public string Name { get; }
        public int LineNumber { get; }
        public List<TracePointResult> TracePointResults { get; }
        public string SourceName { get; }

        public CoverageResult(string name, string sourceName, int lineNumber, IEnumerable<TracePointResult> tpResults)
        {
            this.Name = name;
            LineNumber = lineNumber;
            SourceName = sourceName;
            this.TracePointResults = tpResults.ToList();
        }

        /// <summary>
        /// For example, 3 covered out of 4 gives 75. With no trace points the result is NaN rather
        /// than an exception, because count is a float.
        /// </summary>
        public float CalculateCoveragePercentage()
        {
            var numberOfCoveredTP = TracePointResults.Count(t => t.Covered);
            float count = TracePointResults.Count;
            // The float divisor forces floating-point division, so 1 of 3 gives about 33.33
            // instead of 0.
            return numberOfCoveredTP / count * 100f;
        }

        public override string ToString()
        {
            var printableString = string.Empty;
            printableString += "Name: " + Name + Environment.NewLine;
            printableString += "TracePoints:" + Environment.NewLine;

            foreach (var tpResult in TracePointResults)
            {
                // Each location is printed on the same line right after the covered flag, and each
                // location ends with a line break.
                printableString += string.Format("covered: {0}", tpResult.Covered);

                foreach (var location in tpResult.CoveredLocations)
                {
                    printableString += string.Format(" f: {0}, s: {1}, e: {2}{3}", 
                        location.SourceName, 
                        location.StartLine, 
                        location.EndLine,
                        Environment.NewLine);
                }

                printableString += Environment.NewLine;
            }

            return printableString;
        }
    }
}
