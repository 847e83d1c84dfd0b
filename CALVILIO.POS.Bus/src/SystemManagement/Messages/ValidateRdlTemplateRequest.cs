/*
 * Declares the Rdl template validate request, marked IsBlocking; its constructor gives Data a new
 * RdlTemplateForEditionDTO, so a freshly built request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateRdlTemplateRequest : ValidateRequest<RdlTemplateForEditionDTO>
{
  public ValidateRdlTemplateRequest()
  {
    Data = new RdlTemplateForEditionDTO();
  }

  public override RdlTemplateForEditionDTO Data { get; set; }
}
