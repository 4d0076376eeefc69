/*
 * Names how a property value is applied: replace, add or subtract.
 */
namespace TELTETEC.API
{
    public enum PropertyValueApplication
    {
        Replace,
        Add,
        Subtract
    }
}
