using System;
using System.Configuration;
using System.Net;
using System.Web;

namespace TELTETEC.NorrovioLicenseService
{
    /// <summary>
    /// Client of the vendor's update service. Each call is an HTTP GET of
    /// Url + method name + "?" + parameter, answered with the value as plain text.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// The service address, from the setting TELTETEC.Setup.UpdateServiceUrl.
        /// </summary>
        public string Url = ConfigurationManager.AppSettings["TELTETEC.Setup.UpdateServiceUrl"];

        string get(string method, string name, string value)
        {
            using (WebClient wc = new WebClient())
            {
                return wc.DownloadString(Url + method + "?" + name + "=" + HttpUtility.UrlEncode(value)).Trim();
            }
        }

        /// <summary>
        /// The newest build of a channel: 0 pre-alpha, 1 alpha, 2 beta, 3 release.
        /// </summary>
        public int GetLatestBuildNumber(int channel)
        {
            return int.Parse(get("GetLatestBuildNumber", "channel", channel.ToString()));
        }

        /// <summary>
        /// Where the update package of a build for "website" projects is downloaded from.
        /// </summary>
        public string GetUrlOfUpdateFile(int build)
        {
            return get("GetUrlOfUpdateFile", "build", build.ToString());
        }

        /// <summary>
        /// Where the update package of a build for web application projects is downloaded from.
        /// </summary>
        public string GetUrlOfUpdateAppFile(int build)
        {
            return get("GetUrlOfUpdateAppFile", "build", build.ToString());
        }

        public int GetBuildNumberFromGuid(string guid)
        {
            return int.Parse(get("GetBuildNumberFromGuid", "guid", guid));
        }
    }
}
