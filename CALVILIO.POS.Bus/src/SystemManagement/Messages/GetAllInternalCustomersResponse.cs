/*
 * Response listing all internal customers as InternalCustomerInListDTO items in All.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetAllInternalCustomersResponse : GetAllResponse<InternalCustomerInListDTO>
    {
        public GetAllInternalCustomersResponse()
        {
            // All starts as an empty array, not null, until a list is set.
            All = [];
        }
        public override InternalCustomerInListDTO[] All { get; set; }
    }
}
