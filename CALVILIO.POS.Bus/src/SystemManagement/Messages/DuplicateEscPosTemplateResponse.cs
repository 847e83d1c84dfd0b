/*
 * Declares the EscPos template duplicate response; its constructor gives Data a new
 * EscPosTemplateForEditionDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateEscPosTemplateResponse : DuplicateResponse<EscPosTemplateForEditionDTO>
{
  public DuplicateEscPosTemplateResponse()
  {
    Data = new EscPosTemplateForEditionDTO();
  }

  public override EscPosTemplateForEditionDTO Data { get; set; }
}
