/*
 * Declares the sale center save request, marked IsBlocking; it overrides Data but has no
 * constructor, so no DTO is created here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SaveSaleCenterRequest : SaveRequest<SaleCenterForEditionDTO>
{
  public override SaleCenterForEditionDTO Data { get; set; }
}
