/*
 * Response to creating an internal customer, returning an InternalCustomerForEditionDTO in Data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateInternalCustomerResponse : CreateResponse<InternalCustomerForEditionDTO>
{
    public CreateInternalCustomerResponse()
    {
        // A new response already holds an empty DTO here, so Data is not null until something sets
        // it.
        Data = new InternalCustomerForEditionDTO();
    }
    
    /// <summary>
    /// Data returned by the operation
    /// </summary>
    public override InternalCustomerForEditionDTO Data { get; set; }
}
