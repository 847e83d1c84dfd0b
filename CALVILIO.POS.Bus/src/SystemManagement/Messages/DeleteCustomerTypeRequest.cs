/*
 * Asks to delete one customer type by its overridden Id, which starts at 0; marked IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
#region DeleteCustomerType
[TypeScriptMessage(IsBlocking = true)]
public class DeleteCustomerTypeRequest : DeleteRequest<CustomerTypeInListDTO>
{
    public DeleteCustomerTypeRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }

}
#endregion
