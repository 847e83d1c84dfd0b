using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.ApplicationCore.Services {
    public interface IUpgradeDownloader {
        /// <summary>
        /// Fetches an upgrade package and returns it as raw bytes.
        /// </summary>
        byte[] GetRemoteUpgrade();
    }
}
