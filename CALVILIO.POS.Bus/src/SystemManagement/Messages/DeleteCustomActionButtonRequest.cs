/*
 * Asks to delete one custom action button by its overridden Id, 0 until set, with IsBlocking set
 * on the attribute.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
#region DeleteCustomActionButton
[TypeScriptMessage(IsBlocking = true)]
public class DeleteCustomActionButtonRequest : DeleteRequest<CustomActionButtonInListDTO>
{
    public DeleteCustomActionButtonRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }

}
#endregion
