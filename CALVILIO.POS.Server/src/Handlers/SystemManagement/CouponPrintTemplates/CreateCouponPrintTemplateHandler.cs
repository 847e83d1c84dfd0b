/*
 * Returns the edition form for a brand-new coupon print template. An unsaved CouponPrintTemplate
 * is mapped to its edition DTO inside a unit of work, the work is committed, and the DTO goes back
 * in the response. No repository is injected, so the handler stores nothing itself; the client
 * gets default values to fill in.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Security;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates
{
  /// <summary>
  /// Message handler to create coupon print template.
  /// </summary>
  public class CreateCouponPrintTemplateHandler : AbstractMessageHandler<CreateCouponPrintTemplateRequest>
  {
    private readonly IMapper<CouponPrintTemplate, CouponPrintTemplateForEditionDTO> mapper;

    /// <summary>
    /// Creates a new instance of handler.
    /// </summary>
    /// <param name="mapper">Mapper to map the entity to DTO.</param>
    public CreateCouponPrintTemplateHandler(IMapper<Domain.Coupons.CouponPrintTemplate, CouponPrintTemplateForEditionDTO> mapper)
    {
      this.mapper = mapper;
    }

    public override AbstractMessage Handle(CreateCouponPrintTemplateRequest message)
    {
      using (var uow = UnitOfWork.Current.BeginTransaction())
      {
        // The entity is freshly constructed, so the DTO carries whatever defaults the
        // CouponPrintTemplate constructor and the mapper give.
        var data = mapper.Map(new CouponPrintTemplate());
        uow.Commit();

        return new CreateCouponPrintTemplateResponse
        {
          Data = data
        };
      }
    }
  }
}
