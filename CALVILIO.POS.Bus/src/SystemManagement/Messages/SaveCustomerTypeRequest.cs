/*
 * Asks to save a customer type; the overridden Data carries its edition DTO, starting empty, and
 * the request is flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region SaveCustomerType

[TypeScriptMessage(IsBlocking = true)]
public class SaveCustomerTypeRequest : SaveRequest<CustomerTypeForEditionDTO>
{
    public SaveCustomerTypeRequest()
    {
        Data = new();
    }

    public override CustomerTypeForEditionDTO Data { get; set; }
}
#endregion
