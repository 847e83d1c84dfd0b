/*
 * Declares the Rdl template edit response; its constructor gives Data a new
 * RdlTemplateForEditionDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditRdlTemplateResponse : EditResponse<RdlTemplateForEditionDTO>
{
  public EditRdlTemplateResponse()
  {
    Data = new RdlTemplateForEditionDTO();
  }

  public override RdlTemplateForEditionDTO Data { get; set; }
}
