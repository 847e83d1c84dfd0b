/*
 * Asks to delete one coupon settings record by Id, which starts at 0; its TypeScriptMessage
 * attribute sets IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
#region DeleteCouponSettings
[TypeScriptMessage(IsBlocking = true)]
public class DeleteCouponSettingsRequest : DeleteRequest<CouponSettingsInListDTO>
{
    public DeleteCouponSettingsRequest() : base()
    {
        Id = 0;
    }

    public override int Id { get; set; }

}
#endregion
