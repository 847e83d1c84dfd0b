/*
 * Gathers in one response what a print test needs: the printers the printer manager reports as
 * installed, and every coupon, ESC/POS and RDL template mapped to its edition DTO. Unlike the
 * handlers built on Process, it overrides Handle directly and opens no transaction of its own.
 * Each template list is read, mapped and materialized in turn before the response is assembled.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Printing;

public class GetDataToPrintTestHandler(
    IPrinterManager printerManager,
    IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> escPosMapper, 
    IMapper<RdlTemplate, RdlTemplateForEditionDTO> rdlMapper,
    IMapper<CouponPrintTemplate, CouponPrintTemplateForEditionDTO>  couponMapper,
    IPrintTemplateRepository templateRepository,
    ICouponPrintTemplateRepository couponTemplateRepository) : AbstractMessageHandler<GetDataToPrintTestRequest>
{
    private readonly IPrinterManager printerManager = printerManager;
    private readonly IPrintTemplateRepository templateRepository = templateRepository;
    private readonly ICouponPrintTemplateRepository couponTemplateRepository = couponTemplateRepository;
    private readonly IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> escPosMapper = escPosMapper;
    private readonly IMapper<RdlTemplate, RdlTemplateForEditionDTO> rdlMapper = rdlMapper;
    private readonly IMapper<CouponPrintTemplate, CouponPrintTemplateForEditionDTO> couponMapper = couponMapper;

    public override AbstractMessage Handle(GetDataToPrintTestRequest message)
    {
        var printers = printerManager.GetInstalledPrinters();
        // Coupon templates come from their own repository. ESC/POS and RDL templates share the
        // print template repository and are told apart by the generic type argument given to
        // FindAll.
        var couponTemplates = couponTemplateRepository.FindAll()
            .Select(x => couponMapper.Map(x))
            .ToArray();

        // ToArray here and in the other two queries runs the query and the mapping at once, so the
        // response holds filled arrays instead of deferred sequences that would run only when
        // read.
        var escPosTemplates = templateRepository.FindAll<EscPosTemplate>()
            .Select(x => escPosMapper.Map(x))
            .ToArray();
        
        var rdlTemplates = templateRepository.FindAll<RdlTemplate>()
            .Select(x => rdlMapper.Map(x))
            .ToArray();

        return new GetDataToPrintTestResponse
        {
            Data = new DataToPrintTestDTO
            {
                InstalledPrinters = printers,
                CouponTemplates = couponTemplates,
                EscPosTemplates = escPosTemplates,
                RdlTemplates = rdlTemplates
            }
        };
    }
}
