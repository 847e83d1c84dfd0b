/*
 * Requests a new custom action button; adds no members to CreateRequest, which it binds to the
 * button's edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region CreateCustomActionButton
[TypeScriptMessage]
public class CreateCustomActionButtonRequest : CreateRequest<CustomActionButtonForEditionDTO>
{
    public CreateCustomActionButtonRequest() : base()
    {
    }
}
#endregion
