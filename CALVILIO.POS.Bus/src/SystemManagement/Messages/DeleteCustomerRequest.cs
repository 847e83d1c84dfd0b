/*
 * Asks to delete one customer by Id, starting at 0; the attribute marks the request IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
#region DeleteCustomer
[TypeScriptMessage(IsBlocking = true)]
public class DeleteCustomerRequest : DeleteRequest<CustomerInListDTO>
{
    public DeleteCustomerRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }

}
#endregion
