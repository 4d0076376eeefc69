using System;

namespace TELTETEC.API
{
    /// <summary>
    /// A set of expression to search the indexes with.
    /// </summary>
    public class SearchExpression
    {
        /// <summary>
        /// Throws on a null value. The value is lower-cased, so comparisons see only the lower-case
        /// form.
        /// </summary>
        public SearchExpression(string fieldName, string searchValue, int boost, CompareOperator compareOperator)
        {
            if (searchValue == null)
                throw new ArgumentNullException("SearchValue cannot be null");

            Field = fieldName;
            Value = searchValue.ToLower(); // The value assigned to the field
            Boost = boost;      // Boost value
            Operator = compareOperator;   // The operatior to apply on the field compared to the value.
        }

        public string Field { get; }
        public int Boost { get; }
        public string Value { get; }
        public CompareOperator Operator { get; }
    }
}
