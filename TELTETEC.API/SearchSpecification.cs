/*
 * Describes one search request: the expressions to match and how they combine, filters on classes,
 * content guids, sites and relations, sort order, language, and paging. The constructor sets
 * defaults of And, a sample length of 255, page 0 and 20 hits per page. The two static factories
 * build common specifications on top of those defaults.
 */
using System;
using System.Collections.Generic;

namespace TELTETEC.API
{
    public class SearchSpecification
    {
        public List<SearchExpression> Expressions;
        public ExpressionOperator ExpressionOperator;
        public IEnumerable<Guid> ContentClasses;
        public IEnumerable<Guid> ContentGuidsFilter;
        public bool DescendingClasses;
        public IEnumerable<Guid> Sites;
        public List<SortExpression> Sort;
        public int LCID;
        public Guid RelationPropertyGuid;
        public Guid RelationContentGuid;
        public int Page;
        public int PageSize;
        public int SampleLength;
        public int MaxAICorrections;
        
        public SearchSpecification()
        {
            ExpressionOperator = ExpressionOperator.And;
            SampleLength = 255;
            Page = 0;
            PageSize = 20;
        }

        public static SearchSpecification DefaultTextSearch(string search, QueryOptions options)
        { 
            if (search == null)
                throw new ArgumentNullException("Search cannot be null");

            if (options == null)
                throw new ArgumentNullException("Oprions cannot be null");

            SearchSpecification sp = new SearchSpecification();
            sp.Expressions = new List<SearchExpression>();

            // A text search switches to Or, so a hit on either expression is enough.
            sp.ExpressionOperator = ExpressionOperator.Or;
            string f1 = options.IncludeUnpublished ? "ProtectedIndex" : "PublicIndex";
            sp.Expressions.Add(new SearchExpression(f1, search, 50, CompareOperator.EqualWithWildcard));
            // f1 and f2 are chosen by the same rule, so both expressions target one field with the
            // same value and differ only in boost (50 and 100). With IncludeUnpublished set that
            // field is ProtectedIndex; otherwise it is PublicIndex.
            string f2 = options.IncludeUnpublished ? "ProtectedIndex" : "PublicIndex";
            sp.Expressions.Add(new SearchExpression(f2, search, 100, CompareOperator.EqualWithWildcard));

            return sp;
        }

        public static SearchSpecification DefaultNameSearch(string search, QueryOptions options)
        {
            if (search == null)
                throw new ArgumentNullException("Search cannot be null");

            if (options == null)
                throw new ArgumentNullException("Oprions cannot be null");

            SearchSpecification sp = new SearchSpecification();
            sp.Expressions = new List<SearchExpression>();
            // A name search keeps the default And with a single expression, so it is one wildcard
            // match on Name at boost 100. SearchExpression lowercases the value it is given.
            sp.Expressions.Add(new SearchExpression("Name", search, 100, CompareOperator.EqualWithWildcard));
            return sp;
        }
    }
}
