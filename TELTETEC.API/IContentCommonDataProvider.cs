/*
 * Data behind common content members: ids, path and class, property values and file info keyed by
 * property guid, and display name.
 */
using System;
using PropertyTypes = TELTETEC.API.PropertyTypes;
namespace TELTETEC.API
{
    public interface IContentCommonDataProvider
    {
        int ContentId { get; }
        Guid Guid { get; set; }
        string ContentPath { get; }
        Guid ClassGuid { get; set; }
        object GetPropertyValue(Guid guid);
        PropertyTypes.FileInfo GetFileInfo(Guid guid);
        void SetPropertyValue(Guid guid, object value);
        string GetDisplayName();
    }
}
