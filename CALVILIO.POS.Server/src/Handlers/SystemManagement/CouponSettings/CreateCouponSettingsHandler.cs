/*
 * Answers a create-coupon-settings request with the edition DTO mapped from a newly constructed
 * CouponSettings, so the client starts from the domain object's default values. The mapping runs
 * inside a unit-of-work transaction that is committed before the response is built.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponSettings;

public class CreateCouponSettingsHandler : AbstractMessageHandler<CreateCouponSettingsRequest>
{
    private readonly IMapper<Domain.Coupons.CouponSettings, CouponSettingsForEditionDTO> mapper;
    
    public CreateCouponSettingsHandler(IMapper<Domain.Coupons.CouponSettings, CouponSettingsForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }
    
    public override AbstractMessage Handle(CreateCouponSettingsRequest message)
    {
        using (var transaction = UnitOfWork.Current.BeginTransaction())
        {
            // The new domain object is only mapped and is never passed to a repository here, so
            // nothing is persisted by this handler; only the DTO leaves the method.
            var dto = mapper.Map(new Domain.Coupons.CouponSettings());

            transaction.Commit();

            return new CreateCouponSettingsResponse
            {
                Data = dto
            };
        }
    }
}
