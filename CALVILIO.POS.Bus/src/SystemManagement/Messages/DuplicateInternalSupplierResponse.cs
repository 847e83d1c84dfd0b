/*
 * Response to duplicating an internal supplier, returning an InternalSupplierForEditionDTO in
 * Data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateInternalSupplierResponse : DuplicateResponse<InternalSupplierForEditionDTO>
{
    /// <summary>
    /// Data begins as an empty DTO, so a response that has not been filled in holds an empty
    /// supplier rather than null.
    /// </summary>
    public DuplicateInternalSupplierResponse()
    {
        // Casting for exclude this property of typescript message generation
        Data = new InternalSupplierForEditionDTO();
    }

    public override InternalSupplierForEditionDTO Data { get; set; }
}
