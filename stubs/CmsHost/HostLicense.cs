// Stand-in for the licence the CMS host hands to plug-ins (ILicense). The API only hands it on
// (Runtime.License); it holds no key and no edition, and nothing here calls KeepAlive.
using System;
using TELTETEC.API.License;

namespace TELTETEC.Stubs
{
    public class HostLicense : ILicense
    {
        public void KeepAlive()
        {
            throw new NotSupportedException();
        }
    }
}
