/*
 * Parses and formats text addresses for content. A ContentPath reads "guid|lcid|revision",
 * optionally followed by '>'-separated inner segments of the form
 * "guid|parentGuid|propertyGuid|classGuid"; a ContentPropertyPath appends "<propertyGuid" and an
 * optional "<baseUrl". ContentPath equality and hashing both compare the ToString text, which is
 * built once and cached.
 */
using System;
using System.Linq;

namespace TELTETEC.API {
	public class ContentPath {
		
		public ContentPath(string path) {
            
			// Example: "G|1033|2>A|B|C|D" splits into the master part "G|1033|2", giving Guid G,
			// LCID 1033 and Revision 2, and one inner segment handed to InnerContentPath.
			var segments = path.Split('>');
			var masterPath = segments[0];

			var masterPathValues = masterPath.Split('|');

            Guid = Guid.Parse(masterPathValues[0]);
			LCID = int.Parse(masterPathValues[1]);
			Revision = int.Parse(masterPathValues[2]);

			// Without '>' segments InnerPaths stays null and IsInnerContent reports false.
			if (segments.Length > 1) {
				this.InnerPaths = segments
					.Skip(1)
					.Select(p => new InnerContentPath(p))
					.ToArray();
			}

            // The input text becomes the cached ToString value, so equality compares the text as
            // given; a path written with uppercase Guid digits does not equal one built from the
            // same values through the other constructors, which format Guids in lowercase.
            _path = path;
		}

		public ContentPath(Guid guid, int lcid, int rev) {
			Guid = guid;
			LCID = lcid;
			Revision = rev;
		}

        public ContentPath(Guid guid, int lcid, int rev, InnerContentPath[] innerPaths) {
            Guid = guid;
            LCID = lcid;
            Revision = rev;
            InnerPaths = innerPaths;
        }

		public Guid Guid { get; }
		public int LCID { get; }
		public int Revision { get; }
		public InnerContentPath[] InnerPaths { get; }
		public bool IsInnerContent {
			get {
				return ((this.InnerPaths != null) && (this.InnerPaths.Length > 0));
			}
		}

        /// <summary>
        /// Built from the fields on the first call and then cached; the fields are get-only, so the
        /// cached text matches them.
        /// </summary>
        public override string ToString() {
            if (_path == null) {
                _path = Guid.ToString() + "|" + LCID.ToString() + "|" + Revision.ToString();
                if (this.IsInnerContent)
                    _path += ">" + string.Join(">", this.InnerPaths.Select(p => p.ToString()));
            }
            return _path;
        }

        public override bool Equals(object obj) {
            // Compares with obj.ToString(), so any object whose text matches, including a plain
            // string, counts as equal here.
            if (obj == null)
                return false;
            else
                return this.ToString() == obj.ToString();
        }

        public override int GetHashCode() {
            return this.ToString().GetHashCode();
        }

        private string _path = null;
    }

    public class InnerContentPath {

        public InnerContentPath(string path) {

            var parts = path.Split('|');

            Guid = Guid.Parse(parts[0]);
            ParentGuid = Guid.Parse(parts[1]);
            PropertyGuid = Guid.Parse(parts[2]);
            ClassGuid = Guid.Parse(parts[3]);

		}

		/// <summary>
		/// The parameters take classGuid before propertyGuid, while the text form puts the property
		/// Guid third and the class Guid fourth.
		/// </summary>
		public InnerContentPath(Guid guid, Guid parentGuid, Guid classGuid, Guid propertyGuid) {
			Guid = guid;
            ParentGuid = parentGuid;
            ClassGuid = classGuid;
            PropertyGuid = propertyGuid;
		}

        public Guid Guid { get; }
        public Guid ParentGuid { get; }
        public Guid ClassGuid { get; }
        public Guid PropertyGuid { get; }

		public override string ToString() {
			return Guid.ToString() + "|" + ParentGuid.ToString() + "|" + PropertyGuid.ToString() + "|" + ClassGuid.ToString();
		}

	}


    public class ContentPropertyPath {

		public ContentPropertyPath(string path) {

            // Splitting on '<' leaves the ContentPath text, with any '>' inner segments, in
            // parts[0]; parts[1] is required and a missing one throws IndexOutOfRangeException.
            var parts = path.Split('<');
            this.ContentPath = new ContentPath(parts[0]);
            PropertyGuid = Guid.Parse(parts[1]);
            if (parts.Length > 2)
                BaseUrl = parts[2];
        }

        public ContentPropertyPath(ContentPath contentPath, Guid propertyGuid, string baserUrl) {
            this.ContentPath = contentPath;
            PropertyGuid = propertyGuid;
            BaseUrl = baserUrl;
        }

        public ContentPath ContentPath { get; }
        public Guid PropertyGuid { get; }
        public string BaseUrl { get; }

        public override string ToString() {
            if (String.IsNullOrEmpty(BaseUrl)){
                return ContentPath.ToString() + "<" + PropertyGuid.ToString();
            }
            else {
                return ContentPath.ToString() + "<" + PropertyGuid.ToString() + "<" + BaseUrl;
            }
        }

    }
}
