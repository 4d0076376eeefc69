/*
 * Base IInnerContent implementation that forwards ContentId, DisplayName, Guid, ClassGuid and
 * ContentPath to the IInnerContentDataProvider given to it. Unlike ContentBase, every one of these
 * setters throws NotSupportedException, including Guid and ClassGuid. Listorder is the only value
 * stored on the object itself.
 */
using System;
using TELTETEC.API.PropertyTypes;

namespace TELTETEC.API.Native
{
    [ClassGuid("202372f4-8e04-4f51-b7c9-13553a307b85")]
    public class InnerContentBase : IInnerContent
    {
        private IInnerContentDataProvider _dataProvider;

        public IInnerContentDataProvider DataProvider
        {
            get { return _dataProvider; }
        }

        /// <summary>
        /// Returns the same provider object, typed as IContentCommonDataProvider.
        /// </summary>
        public IContentCommonDataProvider DataProviderCommon
        {
            get { return _dataProvider; }
        }

        public InnerContentBase(IInnerContentDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

        public int ContentId
        {
            get { return _dataProvider.ContentId; }
            set { throw new NotSupportedException(); }
        }

        public string DisplayName
        {
            get { return _dataProvider.GetDisplayName(); }
            set { throw new NotSupportedException(); }
        }

        public int Listorder { get; set; }

        public Guid Guid
        {
            get { return _dataProvider.Guid; }
            set { throw new NotSupportedException(); }
        }

        public Guid ClassGuid
        {
            get { return _dataProvider.ClassGuid; }
            set { throw new NotSupportedException(); }
        }

        public string ContentPath
        {
            get { return _dataProvider.ContentPath; }
            set { throw new NotSupportedException(); }
        }
    }
}
