/*
 * Loads one coupon print template by the requested Id and returns it mapped to its editing DTO.
 * Unlike the other handlers here that touch the repository, it derives from the plain
 * AbstractMessageHandler yet opens no transaction itself. The lookup and the mapping run directly
 * in Handle.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

public class EditCouponPrintTemplateHandler : AbstractMessageHandler<EditCouponPrintTemplateRequest>
{
    private readonly ICouponPrintTemplateRepository repository;
    private readonly IMapper<Domain.Coupons.CouponPrintTemplate, Bus.SystemManagement.DTOs.CouponPrintTemplateForEditionDTO> mapper;

    public EditCouponPrintTemplateHandler(
        ICouponPrintTemplateRepository repository,
        IMapper<Domain.Coupons.CouponPrintTemplate, CALVILIO.POS.Bus.SystemManagement.DTOs.CouponPrintTemplateForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(EditCouponPrintTemplateRequest message)
    {
        var template = this.repository.FindById(message.Id);

        return new EditCouponPrintTemplateResponse
        {
            Data = this.mapper.Map(template)
        };
    }
}
