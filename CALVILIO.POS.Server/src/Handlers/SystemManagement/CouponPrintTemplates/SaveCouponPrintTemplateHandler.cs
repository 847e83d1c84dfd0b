/*
 * Saves a coupon print template from its editing DTO and records an audit event. The mapper turns
 * the DTO into the domain CouponPrintTemplate, the repository saves it, and the audit entry
 * describes the saved template. The transaction commits only after both the save and the audit, so
 * they share one commit.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

public class SaveCouponPrintTemplateHandler : AbstractMessageHandler<SaveCouponPrintTemplateRequest>
{
    private readonly ICouponPrintTemplateRepository repository;
    private readonly IAuditEventDAO auditory;
    private readonly IMapper<Bus.SystemManagement.DTOs.CouponPrintTemplateForEditionDTO, CouponPrintTemplate> mapper;

    public SaveCouponPrintTemplateHandler(
        ICouponPrintTemplateRepository repository,
        IAuditEventDAO auditory,
        IMapper<Bus.SystemManagement.DTOs.CouponPrintTemplateForEditionDTO, CouponPrintTemplate> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.auditory = auditory;
    }

    public override AbstractMessage Handle(SaveCouponPrintTemplateRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            // Whether this yields a new or an existing template is decided by the mapper. The
            // handler saves whatever instance it returns.
            var template = this.mapper.Map(message.Data);

            this.repository.Save(template);

            this.auditory.Register(
                Services.Audit.Event(Bus.Security.DTOs.AuditEventType.CouponPrintTemplate_Save, message)
                    .Text(
                        Res.Msg.MSG_COUPON_PRINT_TEMPLATE_SAVED,
                        Audit.String(template)));

            tx.Commit();

            return new SaveCouponPrintTemplateResponse();
        }
    }
}
