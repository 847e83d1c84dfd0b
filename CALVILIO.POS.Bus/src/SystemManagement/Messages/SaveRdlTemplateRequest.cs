/*
 * Declares the Rdl template save request, marked IsBlocking; its constructor gives Data a new
 * RdlTemplateForEditionDTO, so a fresh request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SaveRdlTemplateRequest : SaveRequest<RdlTemplateForEditionDTO>
{
  public SaveRdlTemplateRequest()
  {
    Data = new RdlTemplateForEditionDTO();
  }

  public override RdlTemplateForEditionDTO Data { get; set; }
}
