/*
 * Asks to edit the custom action button named by Id, which starts at 0; other content comes from
 * EditRequest.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region EditCustomActionButton
[TypeScriptMessage]
public class EditCustomActionButtonRequest : EditRequest<CustomActionButtonForEditionDTO>
{
    public EditCustomActionButtonRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
