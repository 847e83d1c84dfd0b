/*
 * Declares the Rdl template duplicate response; its constructor gives Data a new
 * RdlTemplateForEditionDTO, so a freshly built response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateRdlTemplateResponse : DuplicateResponse<RdlTemplateForEditionDTO>
{
  public DuplicateRdlTemplateResponse()
  {
    Data = new RdlTemplateForEditionDTO();
  }

  public override RdlTemplateForEditionDTO Data { get; set; }
}
