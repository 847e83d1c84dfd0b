/*
 * Declares the Rdl template validate response, marked IsBlocking; its constructor gives
 * Notification a new NotificationDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateRdlTemplateResponse : ValidateResponse<RdlTemplateForEditionDTO>
{
  public ValidateRdlTemplateResponse()
  {
    Notification = new NotificationDTO();
  }

  public override NotificationDTO Notification { get; set; }
}
