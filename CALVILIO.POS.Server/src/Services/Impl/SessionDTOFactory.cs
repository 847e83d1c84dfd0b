/*
 * Builds the session object handed to a till or to the web back office once a user is known. Each
 * call loads the server settings, copies module switches from them and, for a till, terminal
 * options, the default location and the card processor type into a new SessionDTO. The card
 * processor type is found by loading the terminal's settings file from the database into the card
 * processor settings store and then reading it back. The finished DTO then goes through the Lite
 * step, which for a Lite licence can throw a LicenseException instead of returning, and otherwise
 * switches modules off in place.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Builds the session sent to a till or to the web back office, copying settings and module
    /// switches and then narrowing them for Lite licences.
    /// </summary>
    public class SessionDTOFactory : ISessionDTOFactory
    {
        /// <summary>
        /// Both limits are compared with a strict greater-than, so 2 rows pass and a third fails;
        /// each value is also passed into its localized error message.
        /// </summary>
        private const int MAX_AVAILABLE_PRICE_LISTS_IN_LITE = 2;
        private const int MAX_AVAILABLE_SALE_CENTERS_IN_LITE = 2;

        /// <summary>
        /// Read only by IsLite, to get the licence type.
        /// </summary>
        private readonly LicenseContainer licenseContainer;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IPriceListRepository priceListRepository;
        /// <summary>
        /// Load is called once per session build and again inside IsLite, so one session reads the
        /// settings twice.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ICustomerSpecialPriceRepository customerSpecialPriceRepository;
        /// <summary>
        /// Used together with the next field: the raw file content fetched here is what the card
        /// processor store is initialized with.
        /// </summary>
        private readonly ISettingsFileRepository settingsFileRepository;
        private readonly ICardProcessorSettingsStore cardProcessorSettingsStore;

        /// <summary>
        /// Dependencies are stored as given, with no null checks; a null one fails only when the
        /// method that uses it runs.
        /// </summary>
        public SessionDTOFactory(IObjectPersister<ServerSettings> settingsStore,
                                 ISaleCenterRepository saleCenterRepository,
                                 LicenseContainer licenseContainer,
                                 IPriceListRepository priceListRepository,
                                 ICustomerSpecialPriceRepository customerSpecialPriceRepository,
                                 ISettingsFileRepository settingsFileRepository,
                                 ICardProcessorSettingsStore cardProcessorSettingsStore)
        {
            this.saleCenterRepository = saleCenterRepository;
            this.licenseContainer = licenseContainer;
            this.priceListRepository = priceListRepository;
            this.settingsStore = settingsStore;
            this.customerSpecialPriceRepository = customerSpecialPriceRepository;
            this.settingsFileRepository = settingsFileRepository;
            this.cardProcessorSettingsStore = cardProcessorSettingsStore;
        }

        /// <summary>
        /// Returns null when the terminal has no card processor enabled; otherwise the processor
        /// type is read from the settings file stored in the database.
        /// </summary>
        private CardTransactionType? GetCardProcessorType(CardProcessorConfiguration configuration)
        {
            // The enabled flag is tested first, so a disabled terminal never reaches the settings
            // file or the store, even if its SettingsFile is null.
            if (!configuration.Enabled)
            {
                return null;
            }

            var file = configuration.SettingsFile;
            // A settings file of any other type fails this contract check before the database is
            // queried.
            CALVILIO.Common.DBC.Check.Require(file.Type == SettingsFileType.CardProcessor, "El tipo de archivo debe ser CardProcessor.");

            // The found file is used without a null check. Initialize must run before GetSettings,
            // since the settings read next come from the content loaded here.
            var loadFromDatabase = settingsFileRepository.FindById(file.Id);
            cardProcessorSettingsStore.Initialize(loadFromDatabase.Content);

            // Type is lowered once per test; a null Type makes the first ToLower call throw rather
            // than fall through to the unsupported-type error.
            var cardProcessorSettings = cardProcessorSettingsStore.GetSettings();

            // The match is a case-insensitive substring test checked in this order, so a type
            // naming more than one processor resolves to the first match.
            if (cardProcessorSettings.Type.ToLower().Contains("agorapay"))
            {
                return CardTransactionType.AdyenEcommerce;
            }

            if (cardProcessorSettings.Type.ToLower().Contains("clearone")) 
            {
                return CardTransactionType.ClearOne;
            }

            // Reached only when neither earlier key matched; for example a type reading
            // "Redsys-TPV" lowers to "redsys-tpv" and maps here.
            if (cardProcessorSettings.Type.ToLower().Contains("redsys")) 
            {
                return CardTransactionType.Redsys;
            }

            // An enabled processor of an unrecognised type fails the whole session creation, not
            // just card payments.
            throw new ArgumentException("No está soportado ningún pinpad de tipo {0}".F(cardProcessorSettings.Type));
        }

        /// <summary>
        /// Builds a till session; a Lite licence can reject it outright if the data exceeds Lite
        /// limits.
        /// </summary>
        public SessionDTO CreateForPos(PosBase pos, User user, string defaultLanguageCode)
        {
            // The settings drive every module switch below; IsLite performs its own separate Load.
            var settings = this.settingsStore.Load();
            // Resolved before the DTO is built, which queries the sale centre repository even if a
            // later step throws.
            var defaultLocation = this.GetDefaultLocation(pos);

            // Same object as pos.Workplace, which some fields below still read directly.
            var workplace = pos.Workplace;
            // CardProcessorType is computed inside the initializer, so an enabled terminal with an
            // unsupported processor gets no session at all. Master is only read when the terminal
            // is a slave, so non-slaves give MasterPosId 0 and MasterHasCashControl false.
            // UseTablePayment and EnableTablePaymentModule both copy one setting, the kitchen
            // display switch comes from the HTTP kitchen display setting, and HubUrl is empty for
            // every installation type except HubClient.
            var sessionDto = new SessionDTO
            {
                PosId = pos.Id,
                PosName = pos.Name,
                UserId = user.Id,
                UserImageId = user.Style.ImageId,
                IsTrainingMode = user.IsTrainee,
                UserName = user.Name,
                Permissions = user.Profile.GetPermissions().ToArray(),
                TicketWhenPrint = pos.BasicInvoiceOptions.WhenPrint,
                InvoiceWhenPrint = pos.StandardInvoiceOptions.WhenPrint,
                TipSettingsMode = pos.Workplace.TipSettingsMode,
                SuggestedTipRates = pos.Workplace.SuggestedTipsSettings.NonZeroTipRates.ToArray(),
                DeliveryNoteWhenPrint = pos.DeliveryNoteOptions.WhenPrint,
                AllowCashTransactions = pos.AllowCashTransactions,
                AllowPrintTicketGift = pos.AllowPrintTicketGift,
                HasCashdrawer = !string.IsNullOrEmpty(pos.CashdrawerPrinter),
                UseCashControl = pos.CashControl.Enabled,
                UseCashControlBlindOpening = pos.CashControl.UseBlindOpening,
                ShowLastSaleInLoginView = pos.ShowLastSaleInLoginView,
                ShowLastSaleInSelectLocationView = pos.ShowLastSaleInSelectLocationView,
                UseCardProcessor = pos.CardProcessor.Enabled,
                CardProcessorType = this.GetCardProcessorType(pos.CardProcessor),
                UseTablePayment = settings.EnableTablePaymentModule,
                InstallationType = settings.InstallationType,
                AfterCloseTicketAction = pos.AfterCloseTicketAction,
                AfterPrepareTicketAction = pos.AfterPrepareTicketAction,
                AfterPrintTicketAction = pos.AfterPrintTicketAction,
                AfterOpenCashdrawerAction = pos.AfterOpenCashdrawerAction,
                UseAutomaticPreparation = pos.UseAutomaticPreparation,
                WarnOnTicketCreatedByOtherUser = pos.WarnOnTicketCreatedByOtherUser,
                WarnOnTicketInUseByOtherUser = pos.WarnOnTicketInUseByOtherUser,
                MakeBalanceOnCloseDay = pos.MakeBalanceOnCloseDay,
                SoldProductTranslationPolicy = pos.SoldProductTranslationPolicy,
                EnableStockModule = settings.EnableStockModule,
                EnableEmailingModule = settings.EnableEmailingModule,
                EnablePriceListSchedulerModule = settings.EnablePriceListSchedulerModule,
                EnableCctvModule = settings.EnableCctvModule,
                EnableSaleFormatsModule = settings.EnableSaleFormatsModule,
                EnableKitchenDisplayModule = settings.EnableHttpKitchenDisplayModule,
                EnableCardProcessorModule = settings.EnableCardProcessorModule,
                EnableCashControlModule = settings.EnableCashControlModule,
                EnableTablePaymentModule = settings.EnableTablePaymentModule,
                EnableSmartMenu = settings.EnableSmartMenuModule,
                EnableDelivery = settings.EnableDeliveryModule,
                EnableTraceabilityModule = settings.EnableTraceabilityModule,
                EnableTicketBAIModule = settings.EnableTicketBAIModule,
                LanguageCode = defaultLanguageCode,
                DefaultLocation = defaultLocation,
                IncludeLineCancellationReason = workplace.AskForLineCancellationReason,
                EnableAutoCloseSession = pos.AutoCloseSession.Enabled,
                SecondsToAutoCloseSession = pos.AutoCloseSession.Seconds,
                EnableOnlineReservationModule = settings.OnlineReservationType != OnlineReservationType.None,
                EnableGStockModule = settings.EnableGStockModule,
                EnableAttendanceModule = settings.EnableAttendanceModule,
                EnableSchedulePreparation = workplace.EnableSchedulePreparation,
                UsePreparationNumber = workplace.KitchenPrintTemplate.ShowOrderId,
                MaxAllowedBasicInvoicePaymentAmount = workplace.MaxAllowedBasicInvoicePaymentAmount,
                UseScale = pos.Scale.Enabled,
                ScaleSystemType = settings.ScaleType,
                EnableScaleSystemModule = settings.EnableScaleSystemModule,
                ShowTicketPreviewBeforePrint = pos.ShowTicketPreviewBeforePrint,
                EnableSizeAndColorModule = settings.EnableSizeAndColorModule,
                MasterHasCashControl = pos.IsSlave && pos.Master.CashControl.Enabled,
                SearchMode = pos.SearchMode,
                MasterPosId = pos.IsSlave ? pos.Master.Id : 0,
                AdminHttpPort = settings.HttpAdminPort,
                AdminHttpUseSsl = settings.EnableHttpAdminSSL,
                HubUrl = settings.InstallationType == InstallationType.HubClient ? settings.HubUrl : string.Empty
            };

            // False makes all three Lite data checks run, so this may throw a LicenseException
            // instead of returning.
            return this.ApplyLiteRestrictions(sessionDto, false);
        }

        /// <summary>
        /// The web back office has no terminal, so terminal fields stay at their defaults and the
        /// id is 0.
        /// </summary>
        public SessionDTO CreateForWebAdmin(User user, string defaultLanguageCode)
        {
            // Only the settings are loaded; there is no card processor lookup or default-location
            // query here.
            var settings = this.settingsStore.Load();
            // Fields not set below, such as UseCardProcessor, HasCashdrawer or the print options,
            // keep their DTO defaults.
            var sessionDto = new SessionDTO
            {
                PosId = 0,
                PosName = string.Empty,
                UserId = user.Id,
                UserImageId = user.Style.ImageId,
                IsTrainingMode = user.IsTrainee,
                UserName = user.Name,
                Permissions = user.Profile.GetPermissions().ToArray(),
                InstallationType = settings.InstallationType,
                EnableStockModule = settings.EnableStockModule,
                EnableEmailingModule = settings.EnableEmailingModule,
                EnablePriceListSchedulerModule = settings.EnablePriceListSchedulerModule,
                EnableCctvModule = settings.EnableCctvModule,
                EnableSaleFormatsModule = settings.EnableSaleFormatsModule,
                EnableKitchenDisplayModule = settings.EnableHttpKitchenDisplayModule,
                EnableCardProcessorModule = settings.EnableCardProcessorModule,
                EnableCashControlModule = settings.EnableCashControlModule,
                EnableTablePaymentModule = settings.EnableTablePaymentModule,
                EnableOnlineReservationModule = settings.OnlineReservationType != OnlineReservationType.None,
                LanguageCode = defaultLanguageCode,
                DefaultLocation = new DefaultLocationInSessionDTO(),
                EnableGStockModule = settings.EnableGStockModule,
                EnableAttendanceModule = settings.EnableAttendanceModule,
                EnableTicketBAIModule = settings.EnableTicketBAIModule,
                EnableSmartMenu = settings.EnableSmartMenuModule,
                EnableDelivery = settings.EnableDeliveryModule,
                EnableTraceabilityModule = settings.EnableTraceabilityModule,
                ScaleSystemType = settings.ScaleType,
                EnableScaleSystemModule = settings.EnableScaleSystemModule,
                EnableSizeAndColorModule = settings.EnableSizeAndColorModule,
                MasterHasCashControl = false,
                MasterPosId = 0,
                AdminHttpPort = settings.HttpAdminPort,
                AdminHttpUseSsl = settings.EnableHttpAdminSSL,
                HubUrl = settings.InstallationType == InstallationType.HubClient ? settings.HubUrl : string.Empty
            };

            // Passing true skips the Lite data-limit checks, so the back office stays reachable
            // for removing extra price lists, sale centres or special prices.
            return this.ApplyLiteRestrictions(sessionDto, true);
        }

        /// <summary>
        /// For Lite licences, rejects till sessions whose data goes beyond Lite limits and then
        /// switches off modules that Lite does not include.
        /// </summary>
        private SessionDTO ApplyLiteRestrictions(SessionDTO session, bool isForWebAdmin)
        {
            // For a full licence the DTO passes back untouched and no repository is queried.
            if (!this.IsLite())
            {
                return session;
            }

            // Up to 2 price lists are allowed; a third one blocks till logins with a licence
            // error.
            if (!isForWebAdmin && this.priceListRepository.FindAll().Count > MAX_AVAILABLE_PRICE_LISTS_IN_LITE)
            {
                // Price lists are checked first, so when several limits are exceeded this is the
                // message the user sees.
                throw new LicenseException(
                    Localize.Text(Res.Msg.MSG_MORE_PRICE_LISTS_ARE_NOT_ALLOWED_IN_LITE, MAX_AVAILABLE_PRICE_LISTS_IN_LITE),
                    LicenseErrorType.AbortOperation);
            }
            // Reached only when price lists are within limit; for example 2 price lists and 3 sale
            // centres throws here.
            if (!isForWebAdmin && this.saleCenterRepository.FindAll().Count > MAX_AVAILABLE_SALE_CENTERS_IN_LITE)
            {
                throw new LicenseException(
                    Localize.Text(Res.Msg.MSG_MORE_SALE_CENTER_ARE_NOT_ALLOWED_IN_LITE, MAX_AVAILABLE_SALE_CENTERS_IN_LITE),
                    LicenseErrorType.AbortOperation);
            }
            // Unlike the counted limits above, a single special price is enough to block the till.
            if (!isForWebAdmin && customerSpecialPriceRepository.IsThereAnySpecialPrice())
            {
                throw new LicenseException(
                    Localize.Text(Res.Msg.MSG_CUSTOMER_SPECIAL_PRICES_ARE_NOT_ALLOWED_IN_LITE),
                    LicenseErrorType.AbortOperation);
            }

            // Card processor, table payment, smart menu, TicketBAI and sale formats are left as
            // configured; only the modules below are forced off.
            session.IsLite = true;

            // These switches are applied to web back office sessions too, since only the data
            // checks depend on isForWebAdmin.
            session.EnableCashControlModule = false;
            session.EnableCctvModule = false;
            session.EnableOnlineReservationModule = false;
            session.EnableEmailingModule = false;
            session.EnableGStockModule = false;
            session.EnableKitchenDisplayModule = false;
            session.EnableStockModule = false;
            session.EnableTraceabilityModule = false;
            // This flag comes from the workplace rather than from a module setting, but is forced
            // off in the same way.
            session.EnableSchedulePreparation = false;
            session.EnableDelivery = false;
            session.EnablePriceListSchedulerModule = false;
            session.EnableScaleSystemModule = false;
            session.EnableSizeAndColorModule = false;

            // The DTO passed in is changed in place and returned, so the caller's object and the
            // result are the same instance.
            return session;
        }

        /// <summary>
        /// A Demo licence behaves as Lite only when the server settings ask for it.
        /// </summary>
        private bool IsLite()
        {
            // Settings are loaded even when the licence type alone decides; a plain Lite licence
            // is Lite whatever UseDemoAsLite says, and a Demo licence with UseDemoAsLite false
            // gets the full session.
            var settings = this.settingsStore.Load();
            return licenseContainer.LicenseType == LicenseType.Lite
                   || (licenseContainer.LicenseType == LicenseType.Demo && settings.UseDemoAsLite);
        }


        /// <summary>
        /// Any missing piece, whether no default set, an unknown sale centre or no location of that
        /// name, yields an empty location so the till does not jump to a default.
        /// </summary>
        private DefaultLocationInSessionDTO GetDefaultLocation(PosBase pos)
        {
            // No configured default location is the most common empty case and needs no repository
            // query.
            if (pos.DefaultLocation == null)
                return new DefaultLocationInSessionDTO();

            // The terminal keeps only the sale centre id, which may point at a centre that no
            // longer exists.
            var saleCenter = this.saleCenterRepository.FindById(pos.DefaultLocation.SaleCenterId);
            if (saleCenter == null)
                return new DefaultLocationInSessionDTO();

            // Locations are matched by name, so renaming a location breaks this link without
            // error.
            var location = saleCenter.Locations.FirstOrDefault(x => x.Name == pos.DefaultLocation.SaleLocationName);
            // String equality is ordinal and case-sensitive, so a stored "Terrace" does not match
            // a location named "terrace".
            if (location == null)
                return new DefaultLocationInSessionDTO();
            // GoToDefaultLocation and OnSelectLocationAction are set only here, so the till acts
            // on a default location only when the centre and the location were both found.
            return
                new DefaultLocationInSessionDTO
                {
                    GoToDefaultLocation = true,
                    OnSelectLocationAction = pos.OnSelectLocationAction,
                    Location = new TicketLocationDTO
                    {
                        SaleCenterId = saleCenter.Id,
                        SaleCenterName = saleCenter.Name,
                        AskForTableCompanions = saleCenter.AskForTableCompanions,
                        AskForFriendlyName = saleCenter.AskForFriendlyName,
                        SaleLocationName = location.Name
                    }
                };
        }
    }
}
