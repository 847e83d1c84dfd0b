/*
 * Builds the SmartMenu payment status that is reported to clients. Process loads the server
 * settings first. For a Control installation it returns a disabled, disconnected status with empty
 * platform settings and only the configured environment, and never reads the workplace. In every
 * other case it reads the workplace and delegates to the public static GetStatusFromWorkplace. The
 * reconnect, suspend and resume handlers call that same method to return a refreshed status after
 * they change state. It merges per-platform settings from the workplace, connection data from the
 * orders-manager status object, and suspension flags from the suspend service.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Common;

/// <summary>
/// Maneja la petición para obtener el estado del pago y de los pedidos de SmartMenu.
/// </summary>
public class GetSmartMenuPaymentStatusHandler : AutoCommitMessageHandler<Bus.Common.Messages.GetSmartMenuPaymentStatusRequest>
{
	/// <summary>
	/// Source of the Connected, LastActivity and RejectReason values in the returned status.
	/// </summary>
	private readonly SmartMenu.SmartMenuOrdersManagerStatus status;
	private readonly Domain.Repositories.IWorkplaceRepository repository;
	private readonly Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> persister;
	/// <summary>
	/// Supplies the suspension flags for table order, delivery and take-away, and the
	/// per-sale-center table order states.
	/// </summary>
	private readonly Domain.Services.ISmartMenuOrderSuspendService suspendService;

	public GetSmartMenuPaymentStatusHandler(
		Domain.Repositories.IWorkplaceRepository repository,
		Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> persister,
		SmartMenu.SmartMenuOrdersManagerStatus status,
		Domain.Services.ISmartMenuOrderSuspendService suspendService)
	{
		this.repository = repository;
		this.persister = persister;
		this.status = status;
		this.suspendService = suspendService;
	}

	#region Implementación Abstracta
	protected override Bus.Common.Messages.AbstractMessage Process(Bus.Common.Messages.GetSmartMenuPaymentStatusRequest request)
	{
		var settings = persister.Load();
		// Control installations skip the repository, status and suspend service entirely; only
		// Environment carries a configured value.
		if (settings.InstallationType == POS.Common.InstallationType.Control)
		{
			return new Bus.Common.Messages.GetSmartMenuPaymentStatusResponse()
			{
				Status = new Bus.Common.DTOs.SmartMenuPaymentStatusDTO()
				{
					Enabled = false,
					UPaySettings = new Bus.Common.DTOs.UPaySettingsDTO(),
					AdyenSettings = new Bus.Common.DTOs.AdyenSettingsDTO(),
					Connected = false,
					Environment = settings.SmartMenuPaymentEnvironment
				}
			};
		}

		var workplace = repository.Get();

		return new Bus.Common.Messages.GetSmartMenuPaymentStatusResponse() {
			Status = GetStatusFromWorkplace(workplace, settings, status, suspendService)
		};
	}

	public static Bus.Common.DTOs.SmartMenuPaymentStatusDTO GetStatusFromWorkplace(Domain.Restaurant.Workplace workplace, Infrastructure.Configuration.ServerSettings settings, SmartMenu.SmartMenuOrdersManagerStatus status,
		Domain.Services.ISmartMenuOrderSuspendService service)
	{
		// Convert maps the platform settings only when the workplace has them for UPay, and
		// GetValueOr then supplies an empty DTO. That empty DTO later decides PlatformType.
		var uPaySettings = workplace.GetSmartMenuPlatformSettings(POS.Common.Restaurant.PaymentPlatformType.UPay)
			.Convert(x => new Bus.Common.DTOs.UPaySettingsDTO()
			{
				Key = x.As<Domain.Restaurant.UPaySettings>().Key,
				Merchant = x.As<Domain.Restaurant.UPaySettings>().Merchant
			})
			.GetValueOr(new Bus.Common.DTOs.UPaySettingsDTO());

		// Same pattern as UPay. When no Adyen settings exist the response carries an empty
		// AdyenSettingsDTO rather than null.
		var adyenSettings = workplace.GetSmartMenuPlatformSettings(POS.Common.Restaurant.PaymentPlatformType.Adyen)
			.Convert(x => new Bus.Common.DTOs.AdyenSettingsDTO()
			{
				ApiKey = x.As<Domain.Restaurant.AdyenSettings>().ApiKey,
				ClientKey = x.As<Domain.Restaurant.AdyenSettings>().ClientKey,
				GoogleMerchantId = x.As<Domain.Restaurant.AdyenSettings>().GoogleMerchantId,
				MerchantAccount = x.As<Domain.Restaurant.AdyenSettings>().MerchantAccount
			})
			.GetValueOr(new Bus.Common.DTOs.AdyenSettingsDTO());

		// Projects each sale-center table order state from the suspend service into a DTO. ToArray
		// captures the states at the moment the status is built.
		var tableOrderStatus = service.GetTableOrderStatus()
			.Select(x => new Bus.Common.DTOs.TableOrderSaleCenterStatusDTO()
			{
				IsEnabled = x.Enabled,
				Message = x.Message,
				SaleCenterId = x.SaleCenterId,
				SaleCenterName = x.SaleCenterName
			})
			.ToArray();

		// PlatformType is UPay unless the UPay DTO is empty, in which case it is Adyen even if no
		// Adyen settings exist either. For example, a workplace with only Adyen configured reports
		// Adyen, and one with neither configured also reports Adyen. Scan-and-pay always passes
		// isSuspended false, so it can only be Disabled or Enabled.
		return new Bus.Common.DTOs.SmartMenuPaymentStatusDTO()
		{
			Enabled = workplace.SmartMenuPaymentSettings.IsAnyEnabled,
			UPaySettings = uPaySettings,
			AdyenSettings = adyenSettings,
			PlatformType = uPaySettings.IsEmpty() ? POS.Common.Restaurant.PaymentPlatformType.Adyen : POS.Common.Restaurant.PaymentPlatformType.UPay,
			Connected = status.IsConnected,
			LastActivity = status.LastActivity,
			RejectReason = status.RejectReason,
			Environment = settings.SmartMenuPaymentEnvironment,
			ScanAndPayStatus = GetStatus(workplace.SmartMenuPaymentSettings.IsScanAndPayEnabled, isSuspended: false),
			TableOrderStatus = GetStatus(workplace.SmartMenuPaymentSettings.IsTableOrderEnabled, service.IsTableOrderSuspended()),
			TableOrderSaleCenterStatus = tableOrderStatus,
			DeliveryStatus = GetStatus(workplace.SmartMenuPaymentSettings.IsDeliveryEnabled, service.IsDeliverySuspended()),
			TakeAwayStatus = GetStatus(workplace.SmartMenuPaymentSettings.IsTakeAwayEnabled, service.IsTakeAwaySuspended())
		};
	}

	/// <summary>
	/// Disabled takes precedence over Suspended. For example, isEnabled false with isSuspended true
	/// gives Disabled, and isEnabled true with isSuspended true gives Suspended.
	/// </summary>
	private static POS.Common.SmartMenuOrderCommStatus GetStatus(bool isEnabled, bool isSuspended)
	{
		if (!isEnabled)
		{
			return POS.Common.SmartMenuOrderCommStatus.Disabled;
		}

		if (isSuspended)
		{
			return POS.Common.SmartMenuOrderCommStatus.Suspended;
		}

		return POS.Common.SmartMenuOrderCommStatus.Enabled;
	}

	#endregion
}
