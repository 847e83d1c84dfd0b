/*
 * Builds a print preview of a coupon template that is being edited and may not be saved, filled
 * with sample coupon data. The edition DTO is mapped to a domain template, sample data is created
 * from it, the coupon printing service renders a preview, and that preview is mapped back to a
 * DTO. Every step runs inside a transaction that is rolled back at the end, so only the mapped
 * preview outlives the call.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class GetCouponSamplePrintPreviewHandler : AbstractMessageHandler<GetCouponSamplePrintPreviewRequest>
{
    private readonly ICouponPrintingService service;
    private readonly IMapper<CouponPrintTemplateForEditionDTO, CouponPrintTemplate> templateMapper;
    private readonly IMapper<PrintPreview, PrintPreviewDTO> previewMapper;

    public GetCouponSamplePrintPreviewHandler(
        IMapper<CouponPrintTemplateForEditionDTO, CouponPrintTemplate> templateMapper,
        IMapper<PrintPreview, PrintPreviewDTO> previewMapper,
        ICouponPrintingService service)
    {
        this.previewMapper = previewMapper;
        this.service = service;
        this.templateMapper = templateMapper;
    }

    public override AbstractMessage Handle(GetCouponSamplePrintPreviewRequest message)
    {
        using var tx = UnitOfWork.Current.BeginTransaction();
        var template = templateMapper.Map(message.Template);
        var data = CouponPrintData.CreateSample(template);
        var preview = service.GetPrintPreview(data);
        var mapped = previewMapper.Map(preview);

        // Rollback happens only after the preview has been mapped, so the DTO is complete before
        // the transaction's work is discarded.
        tx.Rollback();

        return new GetCouponSamplePrintPreviewResponse
        {
            Preview = mapped
        };
    }
}
