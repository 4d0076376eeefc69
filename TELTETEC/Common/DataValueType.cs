namespace TELTETEC.Common
{
    /// <summary>
    /// The kinds of value a database field holds.
    /// </summary>
    public enum DataValueType
    {
        BooleanField,
        DateTimeField,
        DoubleField,
        IntField,
        ShortStringField,
        LongStringField,
    }
}
