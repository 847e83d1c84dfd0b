using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponSettings
{
  /// <summary>
  /// Message handler to validate coupon settings.
  /// </summary>
  public class ValidateCouponSettingsHandler : AutoCommitMessageHandler<ValidateCouponSettingsRequest>
  {
    private readonly ICouponSettingsRepository repository;

    /// <summary>
    /// Creates a new instance of message handler.
    /// </summary>
    public ValidateCouponSettingsHandler(ICouponSettingsRepository repository)
    {
      this.repository = repository;
    }

    /// <summary>
    /// Processes the incoming request.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>The response with the result of the validation.</returns>
    protected override AbstractMessage Process(ValidateCouponSettingsRequest request)
    {
      // All stored settings are loaded because name and sale format uniqueness are checked against
      // every other record.
      var notMessages = Validate(request.Data, repository.FindAll());
      return new ValidateCustomerResponse { Notification = new NotificationDTO { Messages = notMessages.ToArray() } };
    }

    /// <summary>
    /// Validates the logic of the coupon settings.
    /// </summary>
    /// <param name="dto">The coupon settings.</param>
    /// <param name="allCouponSettings">The instance of all coupon settings.</param>
    /// <returns>The notifications list.</returns>
    public static IEnumerable<NotificationMessageDTO> Validate(CouponSettingsForEditionDTO dto, IEnumerable<Domain.Coupons.CouponSettings> allCouponSettings)
    {
      // Every rule is checked and all failures are returned together; an empty list means the DTO
      // is valid.
      IList<NotificationMessageDTO> notificationMessages = new List<NotificationMessageDTO>();

      // It's required
      if (string.IsNullOrEmpty(dto.Name))
      {
        notificationMessages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_COUPON_SETTINGS_NAME_MUST_NOT_BE_EMPTY) });
      }

      // No name repeated
      if (!string.IsNullOrEmpty(dto.Name) && allCouponSettings.Any(c => c.Name.Trim().ToLower() == dto.Name.Trim().ToLower() && dto.Id != c.Id))
      {
        notificationMessages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_COUPON_SETTINGS_NAME_MUST_NOT_BE_REPEATED) });
      }

      // If exists it must be positive
      if (dto.DurationInDays.HasValue && dto.DurationInDays < 1)
      {
        notificationMessages.Add(new NotificationMessageDTO { PropertyName = "DurationInDays", MessageText = Localize.Text(Msg.MSG_COUPON_SETTINGS_DURATION_IN_DAYS_MUST_BE_POSITIVE_OR_NULL) });
      }

      // Print Template is required
      if (dto.PrintTemplate == null || dto.PrintTemplate.Id == 0)
      {
        notificationMessages.Add(new NotificationMessageDTO { PropertyName = "PrintTemplate", MessageText = Localize.Text(Msg.MSG_COUPON_SETTINGS_PRINT_TEMPLATE_IS_REQUIRED) });
      }

      // Created by and consumed by must be different
      if (dto.CreatedBy.Id != 0 && dto.ConsumedBy != null && dto.CreatedBy.Id == dto.ConsumedBy.Id)
      {
        notificationMessages.Add(new NotificationMessageDTO { PropertyName = "CreatedBy", MessageText = Localize.Text(Msg.MSG_COUPON_SETTINGS_GENERATED_BY_AND_CONSUMED_BY_MUST_NOT_BE_THE_SAME) });
      }

      // Sale formats must not be in use by other coupon settings
      var saleFormatused = allCouponSettings.Where((cs) => cs.Id != dto.Id)
        .SelectMany((cs) => new SaleFormat[] { cs.CreatedBy, cs.ConsumedBy })
        .Where((x) => x != null)
        .Select((x) => x.Id)
        .ToArray();

      // CreatedBy is read without a null check, while ConsumedBy below is allowed to be null.
      if (saleFormatused.Contains(dto.CreatedBy.Id))
      {
        notificationMessages.Add(new NotificationMessageDTO { PropertyName = "CreatedBy", MessageText = Localize.Text(Msg.MSG_COUPON_SETTINGS_GENERATED_BY_IS_ALREADY_IN_USE) });
      }

      if (dto.ConsumedBy != null && saleFormatused.Contains(dto.ConsumedBy.Id))
      {
        notificationMessages.Add(new NotificationMessageDTO { PropertyName = "ConsumedBy", MessageText = Localize.Text(Msg.MSG_COUPON_SETTINGS_CONSUMED_BY_IS_ALREADY_IN_USE) });
      }

      return notificationMessages;
    }
  }
}
