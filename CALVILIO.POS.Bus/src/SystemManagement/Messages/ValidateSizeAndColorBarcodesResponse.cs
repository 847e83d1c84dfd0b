/*
 * Declares the reply to the size and color barcode check, derived directly from AbstractMessage
 * rather than ValidateResponse; its constructor gives Notification a new NotificationDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class ValidateSizeAndColorBarcodesResponse : AbstractMessage
{
  public ValidateSizeAndColorBarcodesResponse()
  {
    Notification = new NotificationDTO();
  }

  public NotificationDTO Notification { get; set; }
}
