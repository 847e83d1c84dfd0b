/*
 * Duplicate request naming the source warehouse by Id, which starts at zero. Its attribute leaves
 * IsBlocking unset.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class DuplicateWarehouseRequest : DuplicateRequest<WarehouseForEditionDTO>
    {
        public DuplicateWarehouseRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
