/*
 * Asks to save a customer; the overridden Data holds the customer edition DTO, empty at first, and
 * the request is flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region SaveCustomer

[TypeScriptMessage(IsBlocking = true)]
public class SaveCustomerRequest : SaveRequest<CustomerForEditionDTO>
{
    public SaveCustomerRequest()
    {
        Data = new();
    }

    public override CustomerForEditionDTO Data { get; set; }
}
#endregion
