/*
 * Small extension helpers used across the runner: byte to bool and byte to status conversions, a
 * single-element test, lazy chunking of a sequence, file lookup and deletion, and error codes as
 * integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AxUnit.Runner.Core.Results;
using AxUnit.Runner.Core.Results.TestingResult;
using AxUnit.Runner.Core.Writer;
using System.IO;

namespace AxUnit.Runner.Core
{
   public static class Extensions
   {
      public static bool ToBool(this byte byteValue)
      {
         return byteValue != 0;
      }

      public static bool IsOneElement<T>(this IEnumerable<T> list)
      {
         return list.Count() == 1;
      }

      /// <summary>
      /// Any byte converts, including values with no named status.
      /// </summary>
      public static Results.TestingResult.TestCaseStatus ToTestCaseStatus(this byte bValue)
      {
         return (Results.TestingResult.TestCaseStatus) bValue;
      }

      /// <summary>
      /// Lazily yields consecutive slices: 5 items with size 2 give [1,2], [3,4], [5]. Each step
      /// stacks another Skip, so the source is re-enumerated from its start; chunksize must be
      /// positive or the loop never ends.
      /// </summary>
      public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> source, int chunksize)
      {
         while (source.Any())
         {
            yield return source.Take(chunksize);
            source = source.Skip(chunksize);
         }
      }

      public static FileInfo GetFileInfo(this DirectoryInfo dir, string filename)
      {
         return new FileInfo(Path.Combine(dir.FullName, filename));
      }

      public static int ToInt(this ErrorCodes code)
      {
         return (int)code;
      }

      /// <summary>
      /// Returns the same instance so callers can chain it, for example after GetFileInfo.
      /// </summary>
      public static FileInfo RemoveIfExists(this FileInfo targetFile)
      {
         if (targetFile.Exists)
         {
            targetFile.Delete();
         }
         return targetFile;
      }
   }
}
