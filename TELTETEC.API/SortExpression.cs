/*
 * Immutable pair that names a field to sort by and whether the order is descending.
 */
namespace TELTETEC.API
{
    public class SortExpression
    {
        public SortExpression(string field, bool descending)
        {
            Field = field;
            Descending = descending;
        }
        
        public string Field { get; }
        public bool Descending { get; }

    }
}
