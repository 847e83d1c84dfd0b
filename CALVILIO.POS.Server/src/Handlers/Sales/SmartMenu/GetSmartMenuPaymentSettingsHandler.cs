/*
 * Answers a request for the smart-menu payment configuration of the current workplace by
 * assembling one response message. Process reads the server settings, the workplace and the sender
 * identity, then combines them with suspension state, group settings and location codes. It only
 * fills a service section (scan and pay, take-away, delivery, table order) when that service is
 * both configured and available; otherwise it sends an empty DTO. The private helpers turn domain
 * settings into DTOs, and two of them query the offer repository to decide whether offer
 * information is shown.
 */
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.SmartMenu;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.SmartMenu;
using System;
using System.Linq;
using SystemTime = CALVILIO.Common.System.SystemTime;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu;

public class GetSmartMenuPaymentSettingsHandler : AutoCommitMessageHandler<GetSmartMenuPaymentSettingsRequest>
{
    /// <summary>
    /// Its location codes are reloaded for the workplace in Process before they are read into the
    /// response.
    /// </summary>
    private readonly ISmartMenuLocationCodeProvider locationProvider;
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly ISmartMenuService smartMenuService;
    private readonly ILicenseManager licenseManager;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly IPosRepository posRepository;
    private readonly IOfferRepository offerRepository;
    private readonly ISmartMenuOrderSuspendService suspendService;
    private readonly IMapper<CALVILIO.POS.Common.Restaurant.Address, AddressDTO> addressMapper;
    private readonly ISmartMenuWorkplaceGroupSettingsRepository workplaceGroupSettingsRepository;

    /// <summary>
    /// Only stores the injected collaborators; no lookups happen until Process runs.
    /// </summary>
    public GetSmartMenuPaymentSettingsHandler(ISmartMenuLocationCodeProvider locationProvider, IObjectPersister<ServerSettings> settingsStore, ISmartMenuService smartMenuService, ILicenseManager licenseManager, IWorkplaceRepository workplaceRepository, IPosRepository posRepository, IOfferRepository offerRepository, ISmartMenuOrderSuspendService suspendService, IMapper<CALVILIO.POS.Common.Restaurant.Address, AddressDTO> addressMapper, ISmartMenuWorkplaceGroupSettingsRepository workplaceGroupSettingsRepository)
    {
        this.locationProvider = locationProvider;
        this.settingsStore = settingsStore;
        this.smartMenuService = smartMenuService;
        this.licenseManager = licenseManager;
        this.workplaceRepository = workplaceRepository;
        this.posRepository = posRepository;
        this.offerRepository = offerRepository;
        this.suspendService = suspendService;
        this.addressMapper = addressMapper;
        this.workplaceGroupSettingsRepository = workplaceGroupSettingsRepository;
    }

    protected override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Process(GetSmartMenuPaymentSettingsRequest request)
    {
        ServerSettings settings = settingsStore.Load();

        // The sender supplies the machine, version, licence and company fields copied into the
        // response.
        var sender = smartMenuService.CreateSender();

        var workplace = workplaceRepository.Get();
        // This must run before GetAllLocationCodes further down, so the response lists the codes
        // for this workplace and not whatever the provider held before.
        locationProvider.ReloadLocationCodes(workplace.GlobalId);
        SmartMenuPaymentSettings config = workplace.SmartMenuPaymentSettings;
        // Each of these results may hold no value; the response later turns a missing platform
        // into empty strings.
        var upaySettings = workplace.GetSmartMenuPlatformSettings(PaymentPlatformType.UPay);
        var adyenSettings = workplace.GetSmartMenuPlatformSettings(PaymentPlatformType.Adyen);

        // Scan and pay depends only on the configuration flag, while take-away and delivery below
        // also need the suspend service to report them as not suspended.
        bool hasScanAndPaySettings = config.IsScanAndPayEnabled;

        bool hasTakeAwaySettings = config.IsTakeAwayEnabled
            && !suspendService.IsTakeAwaySuspended();

        bool hasDeliverySettings = config.IsDeliveryEnabled
            && !suspendService.IsDeliverySuspended();

        // Table ordering needs at least one table-order status with Enabled set; an empty status
        // list makes this false even when the configuration enables it.
        bool hasTableOrderSettings = config.IsTableOrderEnabled
            && suspendService.GetTableOrderStatus().Any(x => x.Enabled);

        // Keeps, from every group settings record, only the entries for this workplace's GlobalId,
        // drops groups with no such entries, and flattens the rest into one DTO per entry. For
        // example, a group with two matching entries yields two DTOs with the same GroupId, and a
        // group with none yields nothing.
        var workplaceGroups = workplaceGroupSettingsRepository.FindAll()
            .Select(s => new { s.GroupId, Settings = s.DigitalMenuByWorkplaceSettings.Where(w => w.WorkplaceGlobalId == workplace.GlobalId).ToArray() })
            .Where(x => x.Settings.Any())
            .SelectMany(x => x.Settings.Select(s => new SmartMenuWorkplaceGroupSettingsDTO
            {
                GroupId = x.GroupId,
                AdditionalInfo = s.AdditionalInfo,
                DigitalMenuGlobalId = s.DigitalMenuGlobalId,
            }))
            .ToArray();

        // Enabled comes from IsAnyEnabled on the configuration, not from the Has flags, so it can
        // be true while every section is sent empty because of suspensions. Each payment field is
        // read only when its platform settings exist and is "" otherwise. PlatformType is Adyen
        // whenever Adyen settings exist and UPay in every other case, even when no UPay settings
        // exist. LocationCodes always ends with the workplace GlobalId after the provider's codes.
        return new GetSmartMenuPaymentSettingsResponse
        {
            Enabled = config.IsAnyEnabled,
            WorkplaceId = workplace.GlobalId,
            UPayKey = upaySettings.Convert(x => x.As<UPaySettings>().Key).GetValueOr(""),
            UPayMerchant = upaySettings.Convert(x => x.As<UPaySettings>().Merchant).GetValueOr(""),
            AdyenMerchantAccount = adyenSettings.Convert(x => x.As<AdyenSettings>().MerchantAccount).GetValueOr(""),
            AdyenStore = adyenSettings.Convert(x => x.As<AdyenSettings>().Store).GetValueOr(""),
            AdyenApiKey = adyenSettings.Convert(x => x.As<AdyenSettings>().ApiKey).GetValueOr(""),
            AdyenClientKey = adyenSettings.Convert(x => x.As<AdyenSettings>().ClientKey).GetValueOr(""),
            AdyenGoogleMerchantId = adyenSettings.Convert(x => x.As<AdyenSettings>().GoogleMerchantId).GetValueOr(""),
            AdyenApiBaseUrl = adyenSettings.Convert(x => x.As<AdyenSettings>().ExternalApiBaseUrl).GetValueOr(""),
            AdyenWebhookHmac = adyenSettings.Convert(x => x.As<AdyenSettings>().ExternalWebhookHmac).GetValueOr(""),
            PlatformType = adyenSettings.HasValue ? PaymentPlatformType.Adyen : PaymentPlatformType.UPay,
            LocationCodes = locationProvider.GetAllLocationCodes().Append(workplace.GlobalId).ToArray(),
            Environment = settings.SmartMenuPaymentEnvironment,
            MachineId = sender.MachineId,
            AgoraVersion = sender.Version,
            IsDemo = sender.IsDemo,
            IsLite = sender.IsLite,
            Licenses = sender.Licenses,
            CompanyWeb = sender.Company.Web,
            CompanyAddressCity = sender.Company.Address.City,
            CompanyAddressRegion = sender.Company.Address.Region,
            CompanyAddressStreet = sender.Company.Address.Street,
            CompanyAddressZipCode = sender.Company.Address.ZipCode,
            CompanyBusinessName = sender.Company.BusinessName,
            CompanyCif = sender.Company.Cif,
            CompanyEmail = sender.Company.Email,
            CompanyFiscalName = sender.Company.FiscalName,
            CompanyPhone = sender.Company.Phone,
            HasValidLicense = HasValidLicense(workplace),
            HasScanAndPaySettings = hasScanAndPaySettings,
            ScanAndPaySettings = hasScanAndPaySettings ? GetScanAndPaySettings(config) : new SmartMenuScanAndPaySettingsDTO(),
            HasTakeAwaySettings = hasTakeAwaySettings,
            TakeAwaySettings = hasTakeAwaySettings ? GetTakeAwaySettings(config) : new SmartMenuTakeAwaySettingsDTO(),
            HasDeliverySettings = hasDeliverySettings,
            DeliverySettings = hasDeliverySettings ? GetDeliverySettings(config) : new SmartMenuDeliverySettingsDTO(),
            TableOrderSettings = hasTableOrderSettings ? GetTableOrderSettings(config) : new SmartMenuTableOrderSettingsDTO(),
            HasTableOrderSettings = hasTableOrderSettings,
            WorkplaceName = workplace.Name,
            WorkplaceAddress = addressMapper.Map(workplace.Address),
            WorkplaceGroups = workplaceGroups
        };
    }

    /// <summary>
    /// Builds the delivery section: each configured area becomes a DTO with its coordinates copied
    /// point by point, and the shared flags, services and price list come from the delivery
    /// settings.
    /// </summary>
    private SmartMenuDeliverySettingsDTO GetDeliverySettings(SmartMenuPaymentSettings config)
    {
        SmartMenuDeliveryAreaDTO[] areas = config.DeliverySettings.Areas.Select(area => new SmartMenuDeliveryAreaDTO
        {
            Id = area.Id,
            MinOrderAmount = area.MinOrderAmount,
            DeliveryTimeInMinutes = (area.DeliveryTime.Hours * 60) + area.DeliveryTime.Minutes,
            ShippingCost = area.ShippingCost,
            Coordinates = area.Coordinates.Select(c => new SmartMenuCoordinateDTO { Latitude = c.Latitude, Longitude = c.Longitude }).ToArray()
        }).ToArray();

        return new SmartMenuDeliverySettingsDTO
        {
            PayOnOrder = config.DeliverySettings.PayOnOrder,
            PayOnDelivery = config.DeliverySettings.PayOnDelivery,
            AskForPaymentMethodOnDelivery = config.DeliverySettings.AskForPaymentMethodOnDelivery,
            AllowOrdersForAnotherDay = config.DeliverySettings.AllowOrdersForAnotherDay,
            AllowSelectDeliveryTime = config.DeliverySettings.AllowSelectDeliveryTime,
            Services = this.GetServices(config.DeliverySettings),
            Areas = areas,
            Type = config.DeliverySettings.Type,
            AskForTableCompanions = config.DeliverySettings.AskForTableCompanions,
            MaxOrderDays = config.DeliverySettings.MaxOrderDays,
            PriceListId = !config.DeliverySettings.PriceList.Equals(PriceList.Null) ? config.DeliverySettings.PriceList.Id : null
        };
    }

    /// <summary>
    /// Mirrors the delivery section for take-away, but with a single minimum order amount and
    /// delivery time instead of per-area values.
    /// </summary>
    private SmartMenuTakeAwaySettingsDTO GetTakeAwaySettings(SmartMenuPaymentSettings config)
    {
        return new SmartMenuTakeAwaySettingsDTO
        {
            PayOnOrder = config.TakeAwaySettings.PayOnOrder,
            PayOnDelivery = config.TakeAwaySettings.PayOnDelivery,
            AllowOrdersForAnotherDay = config.TakeAwaySettings.AllowOrdersForAnotherDay,
            AllowSelectDeliveryTime = config.TakeAwaySettings.AllowSelectDeliveryTime,
            MinOrderAmount = config.TakeAwaySettings.MinOrderAmount,
            DeliveryTimeInMinutes = (config.TakeAwaySettings.DeliveryTime.Hours * 60) + config.TakeAwaySettings.DeliveryTime.Minutes,
            Services = this.GetServices(config.TakeAwaySettings),
            Type = config.TakeAwaySettings.Type,
            AskForTableCompanions = config.TakeAwaySettings.AskForTableCompanions,
            MaxOrderDays = config.TakeAwaySettings.MaxOrderDays,
            PriceListId = !config.TakeAwaySettings.PriceList.Equals(PriceList.Null) ? config.TakeAwaySettings.PriceList.Id : null
        };
    }

    /// <summary>
    /// The offers flag is taken from the point of sale configured for scan and pay.
    /// </summary>
    private SmartMenuScanAndPaySettingsDTO GetScanAndPaySettings(SmartMenuPaymentSettings config)
    {
        var showOffersInfo = ShouldShowOffersInfo(config.ScanAndPaySettings.PosId);

        return new SmartMenuScanAndPaySettingsDTO
        {
            ShowOffersInfo = showOffersInfo,
            Type = config.ScanAndPaySettings.Type
        };
    }

    /// <summary>
    /// Returns true if the repository finds any offer in AllTickets mode applicable at this point
    /// of sale between the start of the current day and now. For example, a request at 14:00 looks
    /// at offers applicable from 00:00 to 14:00 today.
    /// </summary>
    private bool ShouldShowOffersInfo(int posId)
    {
        var pos = posRepository.FindById(posId);
        var offers = offerRepository.FindApplicableBetween(pos, SystemTime.Now().BegindOfDay(), SystemTime.Now(), CALVILIO.POS.Common.Offers.OfferApplicationMode.AllTickets);
        return offers.Any();
    }

    /// <summary>
    /// Unlike the other sections, table order carries no services or price list; its offers flag
    /// uses the table-order point of sale, which can differ from the scan-and-pay one.
    /// </summary>
    private SmartMenuTableOrderSettingsDTO GetTableOrderSettings(SmartMenuPaymentSettings config)
    {
        return new SmartMenuTableOrderSettingsDTO
        {
            PayOnOrder = config.TableOrderSettings.PayOnOrder,
            PayOnDelivery = config.TableOrderSettings.PayOnDelivery,
            Type = config.TableOrderSettings.Type,
            ShowOffersInfo = ShouldShowOffersInfo(config.TableOrderSettings.PosId),
            AskForTableCompanions = config.TableOrderSettings.AskForTableCompanions
        };
    }

    /// <summary>
    /// Shared by delivery and take-away, since both pass their TakeOutSettings. Each service keeps
    /// only the days whose value is true, so a schedule marking only two days yields a Days array
    /// of those two keys; start and end times are split into hour and minute.
    /// </summary>
    private SmartMenuTakeOutServiceDTO[] GetServices(TakeOutSettings settings)
    {
        return settings.Services.Select(s => new SmartMenuTakeOutServiceDTO
        {
            Days = s.Schedule.Days.Where(p => p.Value).Select(p => p.Key).ToArray(),
            From = new SmartMenuTimeDTO { Hour = s.Schedule.StartTime.Hour, Minute = s.Schedule.StartTime.Minute },
            To = new SmartMenuTimeDTO { Hour = s.Schedule.EndTime.Hour, Minute = s.Schedule.EndTime.Minute }
        }).ToArray();
    }

    /// <summary>
    /// The licence check is skipped, giving true, when the settings do not require a licence;
    /// otherwise at least one "Delivery" licence must be counted.
    /// </summary>
    private bool HasValidLicense(Workplace workplace)
    {
        return !workplace.SmartMenuPaymentSettings.RequiresLicense || this.licenseManager.GetTotalLicenses("Delivery") > 0;
    }
}
