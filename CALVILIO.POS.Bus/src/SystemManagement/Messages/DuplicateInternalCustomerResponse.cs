/*
 * Response to duplicating an internal customer, returning an InternalCustomerForEditionDTO in
 * Data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateInternalCustomerResponse : DuplicateResponse<InternalCustomerForEditionDTO>
{
    /// <summary>
    /// Data begins as an empty DTO, so a response that has not been filled in holds an empty
    /// customer rather than null.
    /// </summary>
    public DuplicateInternalCustomerResponse()
    {
        // Casting for exclude this property of typescript message generation
        Data = new InternalCustomerForEditionDTO();
    }
    
    public override InternalCustomerForEditionDTO Data { get; set; }
}
