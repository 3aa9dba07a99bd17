/*
 * Converts a coverage result into LCOV tracefile text, one record per source name, written through
 * the supplied content writer. WriteTo sets the shared WriteLine field to the current stream's
 * writer, and every private Write helper emits one LCOV line through it, so the helpers only work
 * during WriteTo's callback. Hit counts are always 0 or 1: a function counts as hit when any of
 * its trace points is covered, and a line or branch when its trace point is covered.
 */
using System;
using System.IO;
using System.Linq;
using AxUnit.Runner.Core.MetaData.CodeCoverage;
using AxUnit.Runner.Core.Results.Coverage;

namespace AxUnit.Runner.Core.Writer
{
   public class LcovWriter
   {
      private WriteContent WriteContentFn { get; }

      public LcovWriter(WriteContent writeContentFn)
      {
         WriteContentFn = writeContentFn;
      }

      public void WriteTo(string fileFullName, AxUnitCoverageResult result)
      {
         WriteContentFn(fileFullName, (stream =>
         {
            using (TextWriter textWriter = new StreamWriter(stream))
            {
               // Assigned on each call; the helpers below read this field instead of taking the
               // writer as an argument.
               WriteLine = (content =>
               {
                  textWriter.WriteLine(content);
               });

               // GroupBy keeps the order in which each source name first appears, and each group
               // becomes one record ending with end_of_record.
               var sources = result.CoverageResults.GroupBy(cr => cr.SourceName).ToList();
               foreach (var source in sources)
               {
                  // Emits an empty test name, "TN:".
                  WriteTestName();
                  WriteSourceFileElement(source.Key);

                  foreach (var function in source)
                  {
                     WriteFunctionElement(function.Name, function.LineNumber);
                  }

                  // FNF counts all functions of the source and FNH those with a covered trace
                  // point; FNDA then gives each function 0 or 1 under the same parenthesised name
                  // as its FN line.
                  WriteFunctionFoundElement(source.Count());
                  WriteFunctionHitElement(source.Count(cr => cr.IsHit()));
                  source.Select(c => new { name = c.Name, count = c.NumberOfHits() }).ToList().ForEach(fnda => WriteFunctionExecutionCountElement(fnda.name, fnda.count));

                  var dataTriplets = source
                  .SelectMany(grp => grp.TracePointResults)
                  .Select(tpr => new { hitTimes = tpr.TracePointHits(), locations = tpr.CoveredLocations })
                  .ToList()
                  .SelectMany(d => d.locations.Select(l => new { hitTimes = d.hitTimes, location = l.StartLine }))
                  .ToList();

                  dataTriplets.ForEach(dae => WriteLineHitElement(dae.location, dae.hitTimes));
                  WriteLineNumbersElement(dataTriplets.Count);
                  WriteLineNumbersHitElement(dataTriplets.Count(d => d.hitTimes > 0));

                  // Trace points without locations are left out so StartLine's Min never runs on
                  // an empty sequence, which would throw. The query is lazy and is enumerated
                  // three times below.
                  var traceTriplets = source.SelectMany(grp => grp.TracePointResults).Where(tpr => tpr.CoveredLocations.Any());

                  foreach (var traceTriplet in traceTriplets)
                  {
                     // Block and branch are always 0; the line is the smallest start line among
                     // the trace point's locations and taken is 0 or 1.
                     WriteBranchCoverageElement(traceTriplet.StartLine(), 0, 0, traceTriplet.TracePointHits());
                  }

                  WriteBranchNumbersElement(traceTriplets.Count());
                  WriteBranchNumbersHitElement(traceTriplets.Count(tpr => tpr.Covered));

                  WriteEndElement();
               }

               textWriter.Flush();
               
            }
         }));
      }


   

      private Action<string> WriteLine;

      #region " methods "

      private void WriteBranchNumbersElement(int number)
      {
         WriteLine($"BRF:{number}");
      }

      private void WriteBranchCoverageElement(int lineNumber, int blockNumber, int branchNumber, int taken)
      {
         WriteLine($"BRDA:{lineNumber},{blockNumber},{branchNumber},{taken}");
      }

      private void WriteBranchNumbersHitElement(int number)
      {
         WriteLine($"BRH:{number}");
      }

      private void WriteLineNumbersElement(int number)
      {
         WriteLine($"LF:{number}");
      }

      private void WriteLineNumbersHitElement(int number)
      {
         WriteLine($"LH:{number}");
      }

      private void WriteLineHitElement(int lineNumber, int count)
      {
         WriteLine($"DA:{lineNumber},{count}");
      }

      private void WriteFunctionExecutionCountElement(string fnName, int count)
      {
         WriteLine($"FNDA:{count},({fnName})");
      }

      private void WriteTestName(string testname = "")
      {
         WriteLine("TN:" + testname);
      }

      private void WriteSourceFileElement(string filename)
      {
         WriteLine("SF:" + filename);
      }

      private void WriteFunctionElement(string fnName, int fnStartLine)
      {
         WriteLine($"FN:{fnStartLine},({fnName})");
      }

      private void WriteEndElement()
      {
         WriteLine("end_of_record");
      }

      private void WriteFunctionFoundElement(int nrOfFunctions)
      {
         WriteLine($"FNF:{nrOfFunctions}");
      }

      private void WriteFunctionHitElement(int nrOfFunctions)
      {
         WriteLine($"FNH:{nrOfFunctions}");
      }

      #endregion
   }

   public static class CoverageLcovExtenstions
   {
      public static bool IsHit(this CoverageResult cr)
      {
         return cr.TracePointResults.Any(tpr => tpr.Covered);
      }

      /// <summary>
      /// Returns 1 when any trace point is covered, else 0; it does not count individual hits.
      /// </summary>
      public static int NumberOfHits(this CoverageResult cr)
      {
         if (cr.TracePointResults.Any(tpr => tpr.Covered))
         {
            return 1;
         }
         return 0;
      }

      public static int TracePointHits(this TracePointResult tpr)
      {
         if (tpr.Covered)
         {
            return 1;
         }
         return 0;
      }

      public static int StartLine(this TracePointResult tpr)
      {
         return tpr.CoveredLocations.Min(l => l.StartLine);
      }
   }
}
