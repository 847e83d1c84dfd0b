/*
 * Queries a bus at the given URL for the POS list and the backup state.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.PosConfiguration.Services {
    public interface IConfigurationFacade {
        IEnumerable<PosInListDTO> GetAllPos(string busUrl);
        BackupStateDTO GetBackupState(string busUrl);
    }
}
