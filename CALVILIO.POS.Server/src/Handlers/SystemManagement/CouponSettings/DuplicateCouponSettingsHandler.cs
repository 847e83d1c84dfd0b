/*
 * Builds an edition DTO for a copy of existing coupon settings. The source is loaded by the
 * request's Id, mapped to CouponSettingsForEditionDTO, given Id 0 and a name from GetCopyOfText,
 * and returned after the unit of work is rolled back. The copy is never saved here; the client
 * edits it and sends it back for saving.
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

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponSettings
{
  /// <summary>
  /// Message handler to duplicate a Coupon Settings
  /// </summary>
  public class DuplicateCouponSettingsHandler : AbstractMessageHandler<DuplicateCouponSettingsRequest>
  {
    private readonly ICouponSettingsRepository repository;
    private readonly IMapper<Domain.Coupons.CouponSettings, CouponSettingsForEditionDTO> mapper;

    /// <summary>
    /// Creates a new instance of handler.
    /// </summary>
    public DuplicateCouponSettingsHandler(ICouponSettingsRepository repository, IMapper<Domain.Coupons.CouponSettings, CouponSettingsForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    /// <summary>
    /// Handle Request
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public override AbstractMessage Handle(DuplicateCouponSettingsRequest message)
    {
      using (var uow = UnitOfWork.Current.BeginTransaction())
      {
        // The Id reset below matters because SaveCouponSettingsHandler treats Id 0 as a new record
        // instead of loading and overwriting the source.
        var data = mapper.Map(this.repository.FindById(message.Id));

        // Set properties for duplication
        data.Id = 0;
        data.Name = data.Name.GetCopyOfText();

        uow.Rollback();

        return new DuplicateCouponSettingsResponse
        {
          Data = data
        };
      }
    }
  }
}
