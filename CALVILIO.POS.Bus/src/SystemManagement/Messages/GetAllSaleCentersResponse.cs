/*
 * Declares the response listing sale centers; its constructor sets All to an empty array, so an
 * unfilled response has zero entries, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllSaleCentersResponse : GetAllResponse<SaleCenterInListDTO>
{
  public GetAllSaleCentersResponse()
  {
    All = [];
  }

  public override SaleCenterInListDTO[] All { get; set; }
}
