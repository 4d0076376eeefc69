/*
 * Members shared by IContent and IInnerContent: ids, class guid, path, display name, list order
 * and common provider.
 */
using System;

namespace TELTETEC.API
{
    public interface IContentCommon
    {
        int ContentId { get; set; }
        Guid Guid { get; set; }
        Guid ClassGuid { get; set; }
        string ContentPath { get; set; }
        string DisplayName { get; set; }
        int Listorder { get; set; }
        IContentCommonDataProvider DataProviderCommon { get; }
    }
}
