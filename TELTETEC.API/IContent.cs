/*
 * Extends IContentCommon with id, site, revision, LCID, name, URL, info and a full data provider.
 */
namespace TELTETEC.API
{
    public interface IContent : IContentCommon
    {
        int Id { get; }
        System.Guid SiteGuid { get; set; }
        int Revision { get; }
        int LCID { get; }
        string Name { get; set; }
        string Url { get; set; }
        ContentInfo Info { get; }
        IContentDataProvider DataProvider { get; }
    }
}
