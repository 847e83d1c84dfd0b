/*
 * Declares the EscPos template validate request, marked IsBlocking; its constructor gives Data a
 * new EscPosTemplateForEditionDTO, so a freshly built request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateEscPosTemplateRequest : ValidateRequest<EscPosTemplateForEditionDTO>
{
  public ValidateEscPosTemplateRequest()
  {
    Data = new EscPosTemplateForEditionDTO();
  }

  public override EscPosTemplateForEditionDTO Data { get; set; }
}
