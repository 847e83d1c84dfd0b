using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Security;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponSettings
{
  /// <summary>
  /// Handler for deleting coupon settings
  /// </summary>
  public class DeleteCouponSettingsHandler : AutoCommitMessageHandler<DeleteCouponSettingsRequest>
  {
    private readonly ICouponSettingsRepository repository;
    private readonly IAuditEventDAO auditory;

    /// <summary>
    /// Creates a new instance of handler
    /// </summary>
    public DeleteCouponSettingsHandler(ICouponSettingsRepository repository, IAuditEventDAO auditory)
    {
      this.repository = repository;
      this.auditory = auditory;
    }

    /// <summary>
    /// Process the request and returns a response.
    /// </summary>
    /// <param name="request">The incoming message</param>
    /// <returns>The outgoing response message</returns>
    protected override AbstractMessage Process(DeleteCouponSettingsRequest request)
    {
      // The lookup comes before the delete so the audit text below can still describe the removed
      // settings.
      var couponSettings = repository.FindById(request.Id);
      repository.Delete(couponSettings);

      // The audit entry is registered in the same auto-committed unit of work as the delete, so
      // both persist together or not at all.
      auditory.Register(Audit.Event(AuditEventType.CouponSettings_Delete, request)
        .Text(Msg.MSG_COUPON_SETTINGS_DELETED, Audit.String(couponSettings)));

      return new DeleteCouponSettingsResponse();
    }
  }
}
