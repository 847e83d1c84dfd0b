/*
 * Produces a downloadable web print result for a coupon template under edition, rendered from
 * sample data. It maps the DTO to a domain template, creates sample coupon data from it, asks the
 * coupon printing service for a preview, and passes that preview with the template name to the web
 * print result factory. The transaction is then rolled back, discarding whatever the steps wrote.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class GetCouponSampleWebPrintResultHandler : AbstractMessageHandler<GetCouponSampleWebPrintResultRequest>
{
    private readonly ICouponPrintingService service;
    private readonly IMapper<CouponPrintTemplateForEditionDTO, CouponPrintTemplate> mapper;
    private readonly IWebPrintResultFactory resultFactory;

    public GetCouponSampleWebPrintResultHandler(
        ICouponPrintingService service,
        IMapper<CouponPrintTemplateForEditionDTO, CouponPrintTemplate> mapper,
        IWebPrintResultFactory resultFactory)
    {
        this.service = service;
        this.mapper = mapper;
        this.resultFactory = resultFactory;
    }

    public override AbstractMessage Handle(GetCouponSampleWebPrintResultRequest message)
    {
        using var tx = UnitOfWork.Current.BeginTransaction();
        var template = mapper.Map(message.Template);
        var data = CouponPrintData.CreateSample(template);
        var preview = service.GetPrintPreview(data);
        // The result is built here, before the rollback on the next step, while the template and
        // preview still belong to the open transaction.
        var result = resultFactory.Create(preview, template.Name);

        tx.Rollback();

        return new GetEscPosSampleWebPrintResultResponse
        {
            Result = result
        };
    }
}
