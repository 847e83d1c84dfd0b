/*
 * Declares the response listing print templates; its constructor sets All to an empty array, so an
 * unfilled response has zero entries, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllPrintTemplatesResponse : GetAllResponse<PrintTemplateInListDTO>
{
  public GetAllPrintTemplatesResponse()
  {
    All = [];
  }

  public override PrintTemplateInListDTO[] All { get; set; }
}
