/*
 * Enumerates value kinds for analysis data: two string sizes, numbers, booleans and dates.
 */
namespace TELTETEC.API.Analysis
{
    public enum DataType
    {
        ShortString,
        LongString,
        Float,
        Integer,
        Boolean,
        DateTime
    }
}
