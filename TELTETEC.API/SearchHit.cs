/*
 * Immutable record of one search match: the constructor sets every property once, covering the
 * content path, class and site guids, name, sample text snippets and score.
 */
using System;

namespace TELTETEC.API
{
    public class SearchHit
    {
        public SearchHit(ContentPath path, Guid contentClass, Guid site, string name, string[] sample, int score)
        {
            Path = path;
            ContentClass = contentClass;
            Site = site;
            Name = name;
            Sample = sample;
            Score = score;
        }

        public ContentPath Path { get; }
        public Guid ContentClass { get; }
        public Guid Site { get; }
        public string Name { get; }
        public string[] Sample { get; }
        public int Score { get; }
    }
}
