/*
 * Answers a customer deletion through DeleteResponse bound to the customer list DTO, adding
 * nothing.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DeleteCustomer
[TypeScriptMessage]
public class DeleteCustomerResponse : DeleteResponse<CustomerInListDTO>
{
}
#endregion
