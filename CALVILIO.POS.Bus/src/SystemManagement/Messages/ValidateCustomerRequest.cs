/*
 * Asks for a customer to be validated; the overridden Data holds the customer edition DTO, empty
 * at first, flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region ValidateCustomer

[TypeScriptMessage(IsBlocking = true)]
public class ValidateCustomerRequest : ValidateRequest<CustomerForEditionDTO>
{
    public ValidateCustomerRequest()
    {
        Data = new();
    }

    public override CustomerForEditionDTO Data { get; set; }
}

#endregion
