/*
 * Declares the EscPos template edit response; its constructor gives Data a new
 * EscPosTemplateForEditionDTO, so a freshly built response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditEscPosTemplateResponse : EditResponse<EscPosTemplateForEditionDTO>
{
  public EditEscPosTemplateResponse()
  {
    Data = new EscPosTemplateForEditionDTO();
  }

  public override EscPosTemplateForEditionDTO Data { get; set; }
}
