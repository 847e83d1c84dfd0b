/*
 * Builds an edition DTO for a copy of an existing coupon print template. The source is loaded by
 * the request's Id and mapped. The DTO's Id is then set to 0 and its name is derived with
 * GetCopyOfText. The unit of work is rolled back before the DTO is returned, so only the returned
 * data changes, not the stored template.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates
{
  /// <summary>
  /// Message handler to duplicate a Coupon Print Template
  /// </summary>
  public class DuplicateCouponPrintTemplateHandler : AbstractMessageHandler<DuplicateCouponPrintTemplateRequest>
  {
    private readonly ICouponPrintTemplateRepository repository;
    private readonly IMapper<Domain.Coupons.CouponPrintTemplate, CouponPrintTemplateForEditionDTO> mapper;

    /// <summary>
    /// Creates a new instance of handler.
    /// </summary>
    public DuplicateCouponPrintTemplateHandler(ICouponPrintTemplateRepository repository, IMapper<Domain.Coupons.CouponPrintTemplate, CouponPrintTemplateForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    /// <summary>
    /// Handle the given request.
    /// </summary>
    public override AbstractMessage Handle(DuplicateCouponPrintTemplateRequest message)
    {
      using (var uow = UnitOfWork.Current.BeginTransaction())
      {
        var template = this.repository.FindById(message.Id);
        var data = mapper.Map(template);

        // Set properties to duplicate.
        data.Id = 0;
        // Only the DTO's name changes here; the loaded template keeps its own name.
        data.Name = data.Name.GetCopyOfText();

        // The transaction served only for reading, so it is rolled back and nothing is written.
        uow.Rollback();

        return new DuplicateCouponPrintTemplateResponse
        {
          Data = data
        };
      }
    }
  }
}
