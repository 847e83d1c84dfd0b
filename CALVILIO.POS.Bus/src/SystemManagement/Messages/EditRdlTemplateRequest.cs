/*
 * Declares the Rdl template edit request, typed on RdlTemplateForEditionDTO; its constructor sets
 * Id to 0 until the caller names the record.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditRdlTemplateRequest : EditRequest<RdlTemplateForEditionDTO>
{
  public EditRdlTemplateRequest()
  {
    Id = 0;
  }

  public override int Id { get; set; }
}
