/*
 * Base IContent implementation that keeps no content state besides Listorder and a cached
 * ContentInfo. Every other property reads from, and where allowed writes to, the
 * IContentDataProvider given to the constructor. Id, ContentId, ContentPath, LCID, Revision,
 * DisplayName, Url and Info have setters that throw NotSupportedException. Guid, ClassGuid,
 * SiteGuid, SiteId, Name, ChangeDate and CreateDate pass writes straight to the provider.
 */
using System;
using TELTETEC.API.PropertyTypes;

namespace TELTETEC.API.Native
{
    [ClassGuid("b33221a7-1628-4016-b77b-eadf85d02bc3")]
    public class ContentBase : IContent
    {
        /// <summary>
        /// DataProvider and DataProviderCommon both return this same object.
        /// </summary>
        private IContentDataProvider _dataProvider;
        private ContentInfo _info;

        public IContentDataProvider DataProvider
        {
            get { return _dataProvider; }
        }

        public IContentCommonDataProvider DataProviderCommon
        {
            get { return _dataProvider; }
        }

        /// <summary>
        /// The provider is stored as given, with no null check.
        /// </summary>
        public ContentBase(IContentDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        public ContentInfo Info
        {
            // The ContentInfo is created from the provider on first read and then reused for the
            // life of this object.
            get
            {
                if (_info == null)
                    _info = new ContentInfo(_dataProvider);
                return _info;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int Id
        {
            get { return _dataProvider.Id; }
            set { throw new NotSupportedException(); }
        }

        public int SiteId
        {
            get { return _dataProvider.SiteId; }
            set { _dataProvider.SiteId = value; }
        }

        public int ContentId
        {
            get { return _dataProvider.ContentId; }
            set { throw new NotSupportedException(); }
        }

        public string ContentPath
        {
            get { return _dataProvider.ContentPath; }
            set { throw new NotSupportedException(); }
        }

        public int LCID
        {
            get { return _dataProvider.LCID; }
            set { throw new NotSupportedException(); }
        }

        public int Revision
        {
            get { return _dataProvider.Revision; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The one plain auto-property: the value is held on this object and is not passed to the
        /// provider.
        /// </summary>
        public int Listorder { get; set; }

        public Guid Guid
        {
            get { return _dataProvider.Guid; }
            set { _dataProvider.Guid = value; }
        }

        public Guid ClassGuid
        {
            get { return _dataProvider.ClassGuid; }
            set { _dataProvider.ClassGuid = value; }
        }

        public Guid SiteGuid
        {
            get { return _dataProvider.SiteGuid; }
            set { _dataProvider.SiteGuid = value; }
        }

        public string Name
        {
            get { return _dataProvider.Name; }
            set { _dataProvider.Name = value; }
        }

        public DateTime ChangeDate
        {
            get { return _dataProvider.ChangeDate; }
            set { _dataProvider.ChangeDate = value; }
        }

        public DateTime CreateDate
        {
            get { return _dataProvider.CreateDate; }
            set { _dataProvider.CreateDate = value; }
        }

        public string DisplayName
        {
            // Calls GetDisplayName on every read instead of reading a stored value.
            get { return _dataProvider.GetDisplayName(); }
            set { throw new NotSupportedException(); }
        }

        public string Url
        {
            get { return _dataProvider.Url; }
            set { throw new NotSupportedException(); }
        }
    }
}
