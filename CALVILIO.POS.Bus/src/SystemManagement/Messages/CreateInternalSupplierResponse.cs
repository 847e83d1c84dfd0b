/*
 * Response to creating an internal supplier, returning an InternalSupplierForEditionDTO in Data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateInternalSupplierResponse : CreateResponse<InternalSupplierForEditionDTO>
{
    public CreateInternalSupplierResponse()
    {
        // Starts Data as an empty DTO, so it is not null right after construction.
        Data = new InternalSupplierForEditionDTO();
    }

    public override InternalSupplierForEditionDTO Data { get; set; }
}
