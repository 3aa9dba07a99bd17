/*
 * Decodes a flat ushort sequence of assert id, count and then that many test-case ids into pairs;
 * for example 5, 2, 10, 11, 7, 1, 3 yields (5, [10, 11]) and (7, [3]).
 */
using System.Collections.Generic;
using System.Linq;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    public static class AssertParser
    {
        public static IEnumerable<(ushort assertId, IEnumerable<ushort> testCaseIds)> Parse(IEnumerable<ushort> assertData)
        {
            var assertIterator = assertData.GetEnumerator();
            while (assertIterator.MoveNext())
            {
                var assertId = assertIterator.Current;

                if (!assertIterator.MoveNext())
                    yield break;

                // A zero count, or a sequence ending right after an id, stops all further parsing.
                if (assertIterator.Current == 0)
                    yield break;

                // ToArray forces the shared enumerator past this assert's ids before the outer
                // loop reads the next assert id; if the data runs out, fewer ids than the count
                // come back.
                var idsOfAssert = GetIdsOfAssert(assertIterator).ToArray();
                yield return (assertId, idsOfAssert);
            }
        }

        private static IEnumerable<ushort> GetIdsOfAssert(IEnumerator<ushort> assertIterator)
        {
            var countAsserts = assertIterator.Current;
            for (var i = 0; i < countAsserts; i++)
            {
                if (assertIterator.MoveNext())
                {
                    yield return assertIterator.Current;
                }
            }
        }
    }
}
