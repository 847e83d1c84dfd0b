/*
 * Request message asking to create a digital menu from a DigitalMenuForEditionDTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateDigitalMenuRequest : CreateRequest<DigitalMenuForEditionDTO>
{
}
