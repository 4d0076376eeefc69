/*
 * Exposes content metadata by forwarding every property to an IContentDataProvider passed to the
 * constructor, keeping no state besides that reference. Dates, address, access and author Guids,
 * template and the hidden flag read and write through to the provider. The status flags,
 * OriginalLCID and OriginalRevision only read from it, because their setters have empty bodies.
 * Because nothing is copied, two ContentInfo objects over one provider always show the same
 * values.
 */
using System;

namespace TELTETEC.API {
    public class ContentInfo {

        /// <summary>
        /// The provider is stored without a null check; with null, construction succeeds and every
        /// later property access throws NullReferenceException.
        /// </summary>
        public ContentInfo(IContentDataProvider dataProvider) {
            this._dataProvider = dataProvider;
        }

        /// <summary>
        /// The only state held; it is assigned once in the constructor and never replaced, so all
        /// property values live in the provider.
        /// </summary>
        private IContentDataProvider _dataProvider;

        /// <summary>
        /// Each get and set calls the provider every time with no caching, so a value written
        /// through another wrapper of the same provider is seen here at once.
        /// </summary>
        public DateTime Created {
            get {
                return _dataProvider.CreateDate;
            }
            set {
                _dataProvider.CreateDate = value;
            }
        }

        public DateTime Retain {
            get {
                return _dataProvider.RetainDate;
            }
            set {
                _dataProvider.RetainDate = value;
            }
        }

        public DateTime Release {
            get {
                return _dataProvider.ReleaseDate;
            }
            set {
                _dataProvider.ReleaseDate = value;
            }
        }

        public DateTime Published {
            get {
                return _dataProvider.PublishDate;
            }
            set {
                _dataProvider.PublishDate = value;
            }
        }

        public DateTime Changed {
            get {
                return _dataProvider.ChangeDate;
            }
            set {
                _dataProvider.ChangeDate = value;
            }
        }

        public string Address {
            get {
                return _dataProvider.Address;
            }
            set {
                _dataProvider.Address = value;
            }
        }

        public bool AutoAddress {
            get {
                return _dataProvider.AutoAddress;
            }
            set {
                _dataProvider.AutoAddress = value;
            }
        }

        public Guid ReadAccess {
            get {
                return _dataProvider.ReadAccess;
            }
            set {
                _dataProvider.ReadAccess = value;
            }
        }

        public Guid EditAccess {
            get {
                return _dataProvider.EditAccess;
            }
            set {
                _dataProvider.EditAccess = value;
            }
        }

        public Guid PublishAccess {
            get {
                return _dataProvider.PublishAccess;
            }
            set {
                _dataProvider.PublishAccess = value;
            }
        }

        public Guid Author {
            get {
                return _dataProvider.Author;
            }
            set {
                _dataProvider.Author = value;
            }
        }

        public Guid CreatedBy {
            get {
                return _dataProvider.CreatedBy;
            }
            set {
                _dataProvider.CreatedBy = value;
            }
        }

        public Guid PublishedBy {
            get {
                return _dataProvider.PublishedBy;
            }
            set {
                _dataProvider.PublishedBy = value;
            }
        }

        public Guid LastChangedBy {
            get {
                return _dataProvider.LastChangedBy;
            }
            set {
                _dataProvider.LastChangedBy = value;
            }
        }

        public Guid Template {
            get {
                return _dataProvider.Template;
            }
            set {
                _dataProvider.Template = value;
            }
        }

        public bool Hidden {
            get {
                return _dataProvider.Hidden;
            }
            set {
                _dataProvider.Hidden = value;
            }
        }

        /// <summary>
        /// The empty setter lets assignments compile and run but discards the value; a following
        /// read still returns the provider's IsPublished.
        /// </summary>
        public bool IsPublished {
            get {
                return _dataProvider.IsPublished;
            }
            set {
            }
        }

        /// <summary>
        /// Like IsPublished, this and every property below it accept assignments but drop them,
        /// reading only from the provider.
        /// </summary>
        public bool IsDeleted {
            get {
                return _dataProvider.IsDeleted;
            }
            set {
            }
        }

        public bool IsDeletedRevision {
            get {
                return _dataProvider.IsDeletedRevision;
            }
            set {
            }
        }

        public bool IsDerived {
            get {
                return _dataProvider.IsDerived;
            }
            set {
            }
        }

        public bool IsUpdatable {
            get {
                return _dataProvider.IsUpdatable;
            }
            set {
            }
        }
        public bool HasPublishAccess {
            get {
                return _dataProvider.HasPublishAccess;
            }
            set {
            }
        }
        public int OriginalLCID {
            get {
                return _dataProvider.OriginalLCID;
            }
            set {
            }
        }

        public int OriginalRevision {
            get {
                return _dataProvider.OriginalRevision;
            }
            set {
            }
        }
    }
}
