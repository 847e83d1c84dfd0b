using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates
{
  /// <summary>
  /// Handler to check if a Coupon Print Template can be deleted.
  /// </summary>
  public class CanDeleteCouponPrintTemplateHandler : AbstractMessageHandler<CanDeleteCouponPrintTemplateRequest>
  {
    private readonly ICouponSettingsRepository couponSettingsRepository;

    /// <summary>
    /// Creates a new instance of handler.
    /// </summary>
    public CanDeleteCouponPrintTemplateHandler(ICouponSettingsRepository couponSettingsRepository)
    {
      this.couponSettingsRepository = couponSettingsRepository;
    }

    /// <summary>
    /// Handle the message.
    /// </summary>
    /// <param name="message">Incoming message.</param>
    /// <returns>The response,</returns>
    public override AbstractMessage Handle(CanDeleteCouponPrintTemplateRequest message)
    {
      // A template counts as used while any coupon settings points at it; every settings must have
      // a print template, as its Id is read directly.
      var usedBy = this.couponSettingsRepository.FindAll()
        .Where((x) => x.PrintTemplate.Id == message.Id)
        .ToArray();

      // The reason lists the names of all using settings, joined with commas, and is empty when
      // deletion is allowed.
      return new CanDeleteCouponPrintTemplateResponse
      {
        CanBeDeleted = usedBy.Length == 0,
        Reason = usedBy.Length > 0 ? Localize.Text(Msg.MSG_CANNOT_DELETE_COUPON_TEMPLATE_BECAUSE_IS_BEING_USED_IN_COUPON_SETTINGS, string.Join(", ", usedBy.Select((x) => x.Name))) : string.Empty
      };
    }
  }
}
