/*
 * Answers a custom action button deletion; no members beyond DeleteResponse bound to the button
 * list DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DeleteCustomActionButton
[TypeScriptMessage]
public class DeleteCustomActionButtonResponse : DeleteResponse<CustomActionButtonInListDTO>
{
}
#endregion
