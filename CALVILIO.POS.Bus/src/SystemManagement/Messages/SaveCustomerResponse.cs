/*
 * Answers a customer save, declaring its own Data property that holds the customer edition DTO,
 * empty at construction.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class SaveCustomerResponse : SaveResponse<CustomerForEditionDTO>
{
    public SaveCustomerResponse()
    {
        Data = new();
    }

    public CustomerForEditionDTO Data { get; set; }
}
