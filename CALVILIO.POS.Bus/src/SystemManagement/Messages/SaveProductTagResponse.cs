/*
 * Declares the product tag save response, with no members of its own.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class SaveProductTagResponse : SaveResponse<ProductTagForEditionDTO>
{
}
