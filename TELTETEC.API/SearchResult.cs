/*
 * Data holders for a paged search answer: the matching hits, paging and total counts, query
 * duration, and suggested spelling corrections, each with a count.
 */
using System.Collections.Generic;

namespace TELTETEC.API
{
    public class SearchCorrection
    {
        public string Correction;
        public int Count;
    }

    public class SearchResult
    {
        public List<SearchHit> Matches;
        public int PageCount;
        public int TotalCount;
        public int DurationMs;
        public int PageIndex;
        public string AICorrection;
        public SearchCorrection[] AICorrections;
    }
}
