/*
 * Declares the EscPos template save request, marked IsBlocking; its constructor gives Data a new
 * EscPosTemplateForEditionDTO, so a fresh request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SaveEscPosTemplateRequest : SaveRequest<EscPosTemplateForEditionDTO>
{
  public SaveEscPosTemplateRequest()
  {
    Data = new EscPosTemplateForEditionDTO();
  }

  public override EscPosTemplateForEditionDTO Data { get; set; }
}
