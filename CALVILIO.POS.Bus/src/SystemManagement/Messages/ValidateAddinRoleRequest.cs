/*
 * Request message carrying a whole SaleFormatForEditionDTO plus AddinRoleIndex, an integer
 * defaulting to 0, so the full sale format travels along with the index.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ValidateAddinRoleRequest : PosMessages.AbstractMessage
    {
        public ValidateAddinRoleRequest()
        {
            // default values
            SaleFormat = new PosDTO.SaleFormatForEditionDTO();
            AddinRoleIndex = 0;
        }

        public PosDTO.SaleFormatForEditionDTO SaleFormat { get; set; }
        public int AddinRoleIndex { get; set; }
    }
}
