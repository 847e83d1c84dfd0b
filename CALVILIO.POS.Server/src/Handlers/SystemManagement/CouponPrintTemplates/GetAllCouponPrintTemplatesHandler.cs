/*
 * Lists all coupon print templates as list-item DTOs. Handle opens a unit-of-work transaction,
 * maps each template returned by FindAll and commits before returning.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

public class GetAllCouponPrintTemplatesHandler : AbstractMessageHandler<GetAllCouponPrintTemplatesRequest>
{
    private readonly ICouponPrintTemplateRepository templateRepository;
    private readonly IMapper<Domain.Coupons.CouponPrintTemplate, Bus.SystemManagement.DTOs.CouponPrintTemplateInListDTO> mapper;

    public GetAllCouponPrintTemplatesHandler(
        ICouponPrintTemplateRepository templateRepository,
        IMapper<Domain.Coupons.CouponPrintTemplate, Bus.SystemManagement.DTOs.CouponPrintTemplateInListDTO> mapper)
    {
        this.templateRepository = templateRepository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(GetAllCouponPrintTemplatesRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            // Select is deferred, so the mapping actually runs at the ToArray below. That is why
            // the response is filled before Commit; moving ToArray after Commit would map outside
            // the transaction.
            var templatesList = templateRepository.FindAll()
                .Select(template =>
                {
                    return this.mapper.Map(template);
                });

            // An empty repository yields an empty All array, not null.
            var response = new GetAllCouponPrintTemplatesResponse();
            response.All = templatesList.ToArray();

            tx.Commit();

            return response;
        }
    }
}
