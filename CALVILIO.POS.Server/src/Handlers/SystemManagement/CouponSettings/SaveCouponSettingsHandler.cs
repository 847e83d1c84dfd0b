/*
 * Stores coupon settings sent from the edition form. Handle opens a unit of work, and
 * GetCouponSettings turns the DTO into a new or loaded entity with its references resolved through
 * the repositories. The entity is then saved, an audit event with text and details is registered,
 * and the work is committed.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Security;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponSettings
{
  /// <summary>
  /// Message handler to save coupon settings.
  /// </summary>
  public class SaveCouponSettingsHandler : AbstractMessageHandler<SaveCouponSettingsRequest>
  {
    private readonly ICouponSettingsRepository repository;
    private readonly IPosGroupRepository posGroupRepository;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IAuditEventDAO auditory;
    private readonly ICouponPrintTemplateRepository printTemplateRepository;

    /// <summary>
    /// Creates a new instance of handler.
    /// </summary>
    public SaveCouponSettingsHandler(ICouponSettingsRepository repository, IAuditEventDAO auditory, IPosGroupRepository posGroupRepository,
      ISaleFormatRepository saleFormatRepository, ICouponPrintTemplateRepository printTemplateRepository)
    {
      this.repository = repository;
      this.auditory = auditory;
      this.posGroupRepository = posGroupRepository;
      this.saleFormatRepository = saleFormatRepository;
      this.printTemplateRepository = printTemplateRepository;
    }

    public override AbstractMessage Handle(SaveCouponSettingsRequest message)
    {
      using (var uow = UnitOfWork.Current.BeginTransaction())
      {
        var couponSettings = GetCouponSettings(message.Data);
        this.repository.Save(couponSettings);

        auditory.Register(Audit.Event(AuditEventType.CouponSettings_Save, message)
          .Text(Msg.MSG_COUPON_SETTINGS_SAVED, Audit.String(couponSettings))
          .Details(Audit.Details(couponSettings)));

        uow.Commit();
      }

      return new SaveCustomerResponse();
    }

    private Domain.Coupons.CouponSettings GetCouponSettings(CouponSettingsForEditionDTO dto)
    {
      // Id 0 means a new record, as DuplicateCouponSettingsHandler sends for copies; any other Id
      // loads the stored settings so they are updated in place.
      var couponSettings = dto.Id == 0 ? new Domain.Coupons.CouponSettings() : this.repository.FindById(dto.Id);

      // The name is trimmed, so " Lunch " is stored as "Lunch".
      couponSettings.Name = dto.Name.Trim();
      couponSettings.DurationInDays = dto.DurationInDays;
      // References are fetched by Id from their repositories; only the Id of each referenced DTO
      // is used.
      couponSettings.CreatedBy = saleFormatRepository.FindById(dto.CreatedBy.Id);
      couponSettings.ConsumedBy = saleFormatRepository.FindById(dto.ConsumedBy.Id);
      couponSettings.PrintTemplate = printTemplateRepository.FindById(dto.PrintTemplate.Id);
      // Each listed group is looked up by Id and those not found are dropped: ids 3 and 9, with 9
      // missing, leave only group 3.
      var posGroups = dto.ValidPosGroups.Select((PosGroupInListDTO pg) => posGroupRepository.FindById(pg.Id)).Where((PosGroup x) => x != null).ToArray();
      couponSettings.ValidForAllPosGroups = dto.ValidForAllPosGroups;
      // Clearing before adding replaces the groups instead of merging, so groups absent from the
      // DTO are removed; this runs whatever ValidForAllPosGroups is.
      couponSettings.ClearPosGroups();
      couponSettings.AddPosGroups(posGroups);

      return couponSettings;
    }
  }
}
