namespace TELTETEC.API
{
    /// <summary>
    /// How a query value is compared with a stored value.
    /// </summary>
    public enum CompareOperator
    {
        AIEqual, // Articifial intelligence for deciding.
        Equal, // Simple '='
        EqualWithWildcard,
        Approximately,
        GreaterThan,
        SmallerThan
    }
}
