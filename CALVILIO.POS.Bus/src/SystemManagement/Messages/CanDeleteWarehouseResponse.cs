/*
 * Response message with only CanBeDeleted; the constructor sets false, so the default reply says
 * the record cannot be deleted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteWarehouseResponse : AbstractMessage
    {
        public CanDeleteWarehouseResponse()
        {
            CanBeDeleted = false;
        }

        public bool CanBeDeleted { get; set; }
    }
}
