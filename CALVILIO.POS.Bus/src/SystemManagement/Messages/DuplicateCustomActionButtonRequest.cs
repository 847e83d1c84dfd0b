/*
 * Asks to copy the custom action button named by Id; the overridden Id starts at 0 until set.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region DuplicateCustomActionButton
[TypeScriptMessage]
public class DuplicateCustomActionButtonRequest : DuplicateRequest<CustomActionButtonForEditionDTO>
{
    public DuplicateCustomActionButtonRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
#endregion
