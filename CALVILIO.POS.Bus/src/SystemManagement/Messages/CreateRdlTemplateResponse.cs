/*
 * Declares the Rdl template create response; its constructor gives Data a new
 * RdlTemplateForEditionDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateRdlTemplateResponse : CreateResponse<RdlTemplateForEditionDTO>
{
  public CreateRdlTemplateResponse()
  {
    Data = new RdlTemplateForEditionDTO();
  }

  public override RdlTemplateForEditionDTO Data { get; set; }
}
