/*
 * Response to saving an internal supplier, whose members all come from SaveResponse.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class SaveInternalSupplierResponse : SaveResponse<InternalSupplierForEditionDTO>
{
}
