using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates
{
  /// <summary>
  /// Handler for deleting Coupon Print templates.
  /// </summary>
  public class DeleteCouponPrintTemplateHandler : AutoCommitMessageHandler<DeleteCouponPrintTemplateRequest>
  {
    private readonly IAuditEventDAO auditory;
    private readonly ICouponPrintTemplateRepository templateRepository;

    /// <summary>
    /// Creates a new instance of handler
    /// </summary>
    public DeleteCouponPrintTemplateHandler(IAuditEventDAO auditory, ICouponPrintTemplateRepository templateRepository)
    {
      this.auditory = auditory;
      this.templateRepository = templateRepository;
    }

    /// <summary>
    /// Process the request and returns a response.
    /// </summary>
    /// <param name="request">The incoming message</param>
    /// <returns>The outgoing response message.</returns>
    protected override AbstractMessage Process(DeleteCouponPrintTemplateRequest request)
    {
      // The template is fetched first so the audit text can still describe it after deletion.
      var couponPrintTemplate = templateRepository.FindById(request.Id);
      // This does not check usage by coupon settings; callers are expected to ask
      // CanDeleteCouponPrintTemplateHandler first.
      templateRepository.Delete(couponPrintTemplate);

      // Registered inside the same auto-committed unit of work, so the delete and its audit entry
      // persist together.
      auditory.Register(Audit.Event(AuditEventType.CouponPrintTemplate_Delete, request)
        .Text(Msg.MSG_COUPON_PRINT_TEMPLATE_DELETED, Audit.String(couponPrintTemplate)));

      return new DeleteCouponPrintTemplateResponse();
    }
  }
}
