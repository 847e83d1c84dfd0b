/*
 * Declares the print template delete request, typed on PrintTemplateInListDTO and marked
 * IsBlocking; its constructor sets Id to 0 until the caller sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class DeletePrintTemplateRequest : DeleteRequest<PrintTemplateInListDTO>
{
  public DeletePrintTemplateRequest()
  {
    Id = 0;
  }

  public override int Id { get; set; }
}
