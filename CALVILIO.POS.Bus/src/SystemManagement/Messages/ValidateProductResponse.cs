/*
 * Declares the product validate response; its constructor gives Notification a new
 * NotificationDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateProductResponse : ValidateResponse<ProductForEditionDTO>
{
  public ValidateProductResponse()
  {
    Notification = new NotificationDTO();
  }

  public override NotificationDTO Notification { get; set; }
}
