/*
 * Answers a customer type deletion; the class only binds DeleteResponse to the customer type list
 * DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DeleteCustomerType
[TypeScriptMessage]
public class DeleteCustomerTypeResponse : DeleteResponse<CustomerTypeInListDTO>
{
}
#endregion
