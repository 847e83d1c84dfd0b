/*
 * Holds a point-of-sale terminal's connection and display settings, each given a default in the
 * constructor, and builds its bus and updater addresses from the server host, the ports and the
 * SSL flags. The address properties are computed on every read, so a change to Server, a port or
 * an SSL flag shows up in them at once. The terminal's web port and admin port defaults match the
 * HTTP and admin port defaults in ServerSettings.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public class PosSettings
    {
        public PosSettings()
        {
            PosId = -1;
            Server = "127.0.0.1";
            HttpAdminPort = 8984;
            EnableHttpAdminSSL = false;
            ExitPassword = "";
            // Settings for Native bridge
            HttpWebPosPort = 8982;
            EnableHttpWebPosSSL = false;
            NativeBridgePort = 1988;
            FixTouchEvents = false;
            DisableHardwareAcceleration = true;
            OverrideRegionslSystemConfiguration = false;
            RegionalISOCode = string.Empty;

        }

        public int PosId { get; set; }
        /// <summary>
        /// Both bus addresses end with a slash, unlike UpdaterUrl, which appends a path with no
        /// trailing slash.
        /// </summary>
        public string PosBusUrl { get { return PosBaseServerUrl + "/bus/"; } }
        public string AdminBusUrl { get { return AdminBaseServerUrl + "/bus/"; } }

        private string PosBaseServerUrl
        {
            get
            {
                return String.Format("http{2}://{0}:{1}",
                    Server,
                    HttpWebPosPort,
                    EnableHttpWebPosSSL ? "s" : string.Empty);
            }
        }

        private string AdminBaseServerUrl
        {
            get
            {
                return String.Format("http{2}://{0}:{1}",
                    Server,
                    HttpAdminPort,
                    EnableHttpAdminSSL ? "s" : string.Empty);
            }
        }

        public string UpdaterUrl { get { return AdminBaseServerUrl + "/download/updater"; } }
        public string Server { get; set; }
        public int HttpAdminPort { get; set; }
        public bool EnableHttpAdminSSL { get; set; }
        public int HttpWebPosPort { get; set; }
        public bool EnableHttpWebPosSSL { get; set; }
        public int NativeBridgePort { get; set; }
        public string ExitPassword { get; set; }
        public bool FixTouchEvents { get; set; }
        public bool DisableHardwareAcceleration { get; set; }
        public bool OverrideRegionslSystemConfiguration { get; set; }
        public string RegionalISOCode { get; set; }
    }
}
