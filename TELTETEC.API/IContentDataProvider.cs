/*
 * Extends the common provider with the full record of a content item. This covers id, revision,
 * LCID and site, name, address and URL, the Hidden and AutoAddress flags, and five dates. It also
 * covers derived, published, deleted and updatable states, the original LCID and revision, and
 * three access guids with a publish-access check. Finally come the template guid and the Author,
 * CreatedBy, PublishedBy and LastChangedBy guids. Many members are get-only here.
 */
using System;

namespace TELTETEC.API
{
    public interface IContentDataProvider : IContentCommonDataProvider
    {
        int Id { get;}
        int Revision { get;}
        int LCID { get;}
        int SiteId { get; set; }
        Guid SiteGuid { get; set; }
        string Name { get; set; }
        string Address { get; set; }
        bool Hidden { get; set; }
        bool AutoAddress { get; set; }
        string Url { get;}
        DateTime CreateDate { get; set; }
        DateTime ChangeDate { get; set; }
        DateTime ReleaseDate { get; set; }
        DateTime PublishDate { get; set; }
        DateTime RetainDate { get; set; }
        bool IsDerived { get;}
        bool IsPublished { get;}
        bool IsDeleted { get; }
        bool IsDeletedRevision { get; }
        bool IsUpdatable { get; }
        bool HasPublishAccess { get; }
        int OriginalLCID { get; }
        int OriginalRevision { get; }
        Guid ReadAccess { get; set; }
        Guid EditAccess { get; set; }
        Guid PublishAccess { get; set; }
        Guid Template { get; set; }
        Guid Author { get; set; }
        Guid CreatedBy { get; set; }
        Guid PublishedBy { get; set; }
        Guid LastChangedBy { get; set; }
    }
}
