using System;

namespace TELTETEC.API {
    /// <summary>
    /// Maps to EBR CreateMaterial
    /// </summary>
    public class NewContentInfo {
        public NewContentInfo(Guid classGuid, int lcid, bool preliminary) {
            this.ClassGuid = classGuid;
            LCID = lcid;
            Preliminary = preliminary;
        }

        /// <summary>
        /// SiteGuidHint stays Guid.Empty when the three-argument constructor is used.
        /// </summary>
        public NewContentInfo(Guid classGuid, int lcid, bool preliminary, Guid siteGuidHint) {
            this.ClassGuid = classGuid;
            LCID = lcid;
            Preliminary = preliminary;
            SiteGuidHint = siteGuidHint;
        }

        public Guid ClassGuid {
            get;
        }
        public Guid SiteGuidHint { // It may be tricky to figure out site hint for example for media. So i'm adding the hint explicitly.
            get;
        }
        public int LCID {
            get;
        }
        public bool Preliminary {
            get;
        }
    }

}
