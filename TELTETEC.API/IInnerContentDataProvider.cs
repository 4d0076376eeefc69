namespace TELTETEC.API
{
    /// <summary>
    /// Data provider of content nested inside a property of another content item.
    /// </summary>
    public interface IInnerContentDataProvider : IContentCommonDataProvider
    {
    }
}
