/*
 * Inner content: the common members plus an inner-content data provider.
 */
namespace TELTETEC.API
{
    public interface IInnerContent : IContentCommon
    {
        IInnerContentDataProvider DataProvider { get; }
    }
}
