/*
 * Declares the EscPos template create request, typed on EscPosTemplateForEditionDTO, with no
 * members of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateEscPosTemplateRequest : CreateRequest<EscPosTemplateForEditionDTO>
{
}
