using System;
using System.Collections.Generic;

namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// The configuration of a ULogger. The caller sets the logger's firmware and modem versions;
    /// the firmware flags follow from the firmware version.
    /// </summary>
    public class ConfigurationULogger : Configuration
    {
        /// <summary>
        /// Modem versions of the 2G M66 modem.
        /// </summary>
        public static readonly HashSet<string> MODEM_VER_M66_2G = new HashSet<string> { "M66" };

        public Version FwVersion { get; set; } = new Version(0, 0, 0);

        public string ModemVer { get; set; } = "";

        public bool IsFwLess116 { get { return FwVersion < new Version(0, 0, 116); } }

        public bool IsFwLess118 { get { return FwVersion < new Version(0, 0, 118); } }

        public bool IsFwLess129 { get { return FwVersion < new Version(0, 0, 129); } }

        public bool IsFwLess2_0_0 { get { return FwVersion < new Version(2, 0, 0); } }

        /// <summary>
        /// Remote configuration came with firmware 2.0.0.
        /// </summary>
        public bool FwSupportsRemoteConf { get { return !IsFwLess2_0_0; } }
    }
}
