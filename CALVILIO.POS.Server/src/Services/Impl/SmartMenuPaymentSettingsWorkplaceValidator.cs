/*
 * Validates the smart menu ordering and payment settings chosen for a workplace before it is
 * saved, and collects every problem in a Notification keyed by the property path. Validate loads
 * the four settings kinds (scan and pay, take away, delivery, table order) by id and runs the
 * checks in a fixed order. The checks are public static methods that take lookup delegates, so
 * callers can pass other lookups. The private Get* methods bind those delegates to the injected
 * repositories. Each check adds messages and does not stop the others, so one save can report many
 * problems at once.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    using System;
    using System.Linq;

    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;

    using CALVILIO.Common.Validation;
    using CALVILIO.POS.Domain.Catalogue;

    public class SmartMenuPaymentSettingsWorkplaceValidator : ISmartMenuPaymentSettingsWorkplaceValidator
    {
        #region Attributes

        /// <summary>
        /// Protected because the hub subclass loads delivery settings through it.
        /// </summary>
        protected readonly ISmartMenuOrderSettingsRepository settingsRepository;

        /// <summary>
        /// Each of these repositories is used by exactly one lookup method below.
        /// </summary>
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly IPaymentMethodRepository paymentMethodRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly ICustomerRepository customerRepository;

        #endregion Attributes

        #region Constructors

        public SmartMenuPaymentSettingsWorkplaceValidator(ISmartMenuOrderSettingsRepository settingsRepository, IPosRepository posRepository, IUserRepository userRepository, IPaymentMethodRepository paymentMethodRepository, ISaleCenterRepository saleCenterRepository, ISaleFormatRepository saleFormatRepository, ICustomerRepository customerRepository)
        {
            this.settingsRepository = settingsRepository;
            this.posRepository = posRepository;
            this.userRepository = userRepository;
            this.paymentMethodRepository = paymentMethodRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.customerRepository = customerRepository;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Checks the smart menu payment settings chosen for the workplace: the download template,
        /// the payment platform credentials and, for each chosen settings, that its POS, user,
        /// payment method, location and customer still exist and are valid for this workplace.
        /// </summary>
        public virtual Notification Validate(WorkplaceForEditionDTO data)
        {
            // Messages accumulate in this single notification across all the checks that follow.
            var notification = new Notification();
            // With all four settings ids at 0, nothing is chosen, and an empty notification means
            // the data is valid.
            if (!ArePaymentSettingsEnabled(data))
            {
                return notification;
            }

            var settings = data.SmartMenuPaymentSettings;
            // Get skips the repository for an id of 0, so only the settings kinds that were chosen
            // are loaded.
            var scanAndPay = Get(settings.ScanAndPaySettings.Id, settingsRepository.FindById<ScanAndPaySettings>);
            var takeAway = Get(settings.TakeAwaySettings.Id, settingsRepository.FindById<TakeAwaySettings>);
            var delivery = Get(settings.DeliverySettings.Id, settingsRepository.FindById<DeliverySettings>);
            var tableOrder = Get(settings.TableOrderSettings.Id, settingsRepository.FindById<TableOrderSettings>);

            // These run before the per-settings checks; the order only decides the order of
            // messages in the notification.
            ValidatePrintTemplate(data, notification);
            ValidatePlatformSettings(data, tableOrder, takeAway, delivery, notification);
            // The same common check runs once per settings kind, and the property path tells the
            // UI which section each message belongs to.
            ValidateCommonProperties(data, scanAndPay, GetPos, GetUser, GetMethod, "SmartMenuPaymentSettings.ScanAndPaySettings", notification);
            ValidateCommonProperties(data, takeAway, GetPos, GetUser, GetMethod, "SmartMenuPaymentSettings.TakeAwaySettings", notification);
            ValidateCommonProperties(data, delivery, GetPos, GetUser, GetMethod, "SmartMenuPaymentSettings.DeliverySettings", notification);
            ValidateCommonProperties(data, tableOrder, GetPos, GetUser, GetMethod, "SmartMenuPaymentSettings.TableOrderSettings", notification);
            // Only take away and delivery carry a new-order location, so only they get the sale
            // center check.
            ValidateTakeOutProperties(data, takeAway, GetSaleCenter, "SmartMenuPaymentSettings.TakeAwaySettings", notification);
            ValidateTakeOutProperties(data, delivery, GetSaleCenter, "SmartMenuPaymentSettings.DeliverySettings", notification);
            // Only table order settings name a customer.
            ValidateTableOrderProperties(data, tableOrder, GetCustomer, "SmartMenuPaymentSettings.TableOrderSettings", notification);

            return notification;
        }

        #region Common

        /// <summary>
        /// Scan and pay or table order needs a download template. For example,
        /// ScanAndPaySettings.Id 3 with DownloadTemplate.Id 0 adds the message, but take away alone
        /// never does.
        /// </summary>
        public static void ValidatePrintTemplate(WorkplaceForEditionDTO data, Notification notification)
        {
            if ((data.SmartMenuPaymentSettings.ScanAndPaySettings.Id > 0 || data.SmartMenuPaymentSettings.TableOrderSettings.Id > 0) && data.SmartMenuPaymentSettings.DownloadTemplate.Id == 0)
            {
                notification.AddMessage("SmartMenuPaymentSettings.DownloadTemplate", Localize.Text(Res.Msg.MSG_TEMPLATE_MUST_BE_SELECTED));
            }
        }

        /// <summary>
        /// True when at least one of the four settings ids is positive.
        /// </summary>
        private static bool ArePaymentSettingsEnabled(WorkplaceForEditionDTO data)
        {
            return data.SmartMenuPaymentSettings.ScanAndPaySettings.Id > 0
                || data.SmartMenuPaymentSettings.DeliverySettings.Id > 0
                || data.SmartMenuPaymentSettings.TakeAwaySettings.Id > 0
                || data.SmartMenuPaymentSettings.TableOrderSettings.Id > 0;
        }

        /// <summary>
        /// Credentials matter only when some settings kind charges on order. Scan and pay is not
        /// part of this test, so scan and pay alone never triggers the platform checks. A settings
        /// kind that was not loaded counts as false.
        /// </summary>
        private static bool MustValidateMerchantAndKey(WorkplaceForEditionDTO data, Maybe<TableOrderSettings> tableOrderSettings, Maybe<TakeAwaySettings> takeAwaySettings, Maybe<DeliverySettings> deliverySettings)
        {
            var tableOrderPayOnOrderEnabled = tableOrderSettings.Convert(x => x.PayOnOrder).GetValueOr(false);
            var takeAwayPayOnOrderEnabled = takeAwaySettings.Convert(x => x.PayOnOrder).GetValueOr(false);
            var deliveryPayOnOrderEnabled = deliverySettings.Convert(x => x.PayOnOrder).GetValueOr(false);

            return takeAwayPayOnOrderEnabled || deliveryPayOnOrderEnabled || tableOrderPayOnOrderEnabled;
        }

        /// <summary>
        /// Does nothing unless MustValidateMerchantAndKey holds, so credentials left blank are
        /// accepted while nothing charges on order.
        /// </summary>
        public static void ValidatePlatformSettings(WorkplaceForEditionDTO data, Maybe<TableOrderSettings> tableOrderSettings, Maybe<TakeAwaySettings> takeAwaySettings, Maybe<DeliverySettings> deliverySettings, Notification notification)
        {
            if (!MustValidateMerchantAndKey(data, tableOrderSettings, takeAwaySettings, deliverySettings))
            {
                return;
            }
            
            // The three checks are independent. A platform type that is neither UPay, Adyen nor
            // null adds no message.
            if (data.SmartMenuPaymentSettings.PlatformType == PaymentPlatformType.UPay)
            {
                ValidateUPaySettings(data, notification);
            }

            if (data.SmartMenuPaymentSettings.PlatformType == PaymentPlatformType.Adyen)
            {
                ValidateAdyenSettings(data, notification);
            }

            // With pay-on-order enabled, no chosen platform is reported against PlatformType
            // itself.
            if (data.SmartMenuPaymentSettings.PlatformType == null)
            {
                notification.AddMessage("SmartMenuPaymentSettings.PlatformType", Localize.Text(Res.Msg.MSG_PAYMENT_PLATFORM_CANNOT_BE_EMPTY));
            }
        }

        /// <summary>
        /// A null or empty Merchant and Key each add their own message, so two blank fields give
        /// two messages.
        /// </summary>
        private static void ValidateUPaySettings(WorkplaceForEditionDTO data, Notification notification)
        {
            if (string.IsNullOrEmpty(data.SmartMenuPaymentSettings.UPaySettings.Merchant))
            {
                if (data.SmartMenuPaymentSettings.PlatformType == PaymentPlatformType.UPay)
                {
                    notification.AddMessage("SmartMenuPaymentSettings.UPaySettings.Merchant", Localize.Text(Res.Msg.MSG_MERCHANT_CANNOT_BE_EMPTY));
                }
            }

            if (string.IsNullOrEmpty(data.SmartMenuPaymentSettings.UPaySettings.Key))
            {
                if (data.SmartMenuPaymentSettings.PlatformType == PaymentPlatformType.UPay)
                {
                    notification.AddMessage("SmartMenuPaymentSettings.UPaySettings.Key", Localize.Text(Res.Msg.MSG_KEY_CANNOT_BE_EMPTY));
                }
            }
        }

        /// <summary>
        /// Same pattern for the three Adyen fields: each blank one adds a message under its own
        /// field path.
        /// </summary>
        private static void ValidateAdyenSettings(WorkplaceForEditionDTO data, Notification notification)
        {
            if (string.IsNullOrEmpty(data.SmartMenuPaymentSettings.AdyenSettings.MerchantAccount))
            {
                if (data.SmartMenuPaymentSettings.PlatformType == PaymentPlatformType.Adyen)
                {
                    notification.AddMessage("SmartMenuPaymentSettings.AdyenSettings.MerchantAccount", Localize.Text(Res.Msg.MSG_MERCHANT_CANNOT_BE_EMPTY));
                }
            }

            if (string.IsNullOrEmpty(data.SmartMenuPaymentSettings.AdyenSettings.ApiKey))
            {
                if (data.SmartMenuPaymentSettings.PlatformType == PaymentPlatformType.Adyen)
                {
                    notification.AddMessage("SmartMenuPaymentSettings.AdyenSettings.ApiKey", Localize.Text(Res.Msg.MSG_API_KEY_CANNOT_BE_EMPTY));
                }
            }
            
            if (string.IsNullOrEmpty(data.SmartMenuPaymentSettings.AdyenSettings.ClientKey))
            {
                if (data.SmartMenuPaymentSettings.PlatformType == PaymentPlatformType.Adyen)
                {
                    notification.AddMessage("SmartMenuPaymentSettings.AdyenSettings.ClientKey", Localize.Text(Res.Msg.MSG_CLIENT_API_KEY_CANNOT_BE_EMPTY));
                }
            }
        }

        /// <summary>
        /// Treats id 0 as "not chosen" and returns Empty. Any other id is looked up and wrapped
        /// with ToMaybe, so an id that no longer exists ends up in whatever ToMaybe makes of the
        /// lookup result.
        /// </summary>
        protected Maybe<T> Get<T>(int id, Func<int, T> findById)
        {
            return id != 0 ? findById(id).ToMaybe() : Maybe<T>.Empty;
        }

        /// <summary>
        /// This and the lookups below resolve the ids stored in a settings object. A null result is
        /// read by the checks as a deleted entity.
        /// </summary>
        private PosBase GetPos(SmartMenuOrderSettings settings)
        {
            return posRepository.FindById(settings.PosId);
        }

        private User GetUser(SmartMenuOrderSettings settings)
        {
            return userRepository.FindById(settings.UserId);
        }

        private PaymentMethod GetMethod(SmartMenuOrderSettings settings)
        {
            return paymentMethodRepository.FindById(settings.PaymentMethodId);
        }

        /// <summary>
        /// Looks up the center by id; the location is matched by name later, in
        /// ValidateTakeOutProperties.
        /// </summary>
        private SaleCenter GetSaleCenter<T>(T settings)
            where T : TakeOutSettings
        {
            return saleCenterRepository.FindById(settings.NewOrderLocation.SaleCenterId);
        }

        private Customer GetCustomer<T>(T settings) where T : TableOrderSettings
        {
            return customerRepository.FindById(settings.CustomerId);
        }

        /// <summary>
        /// Protected for the hub subclass's shipping check.
        /// </summary>
        protected SaleFormat GetSaleFormat(DeliveryArea area)
        {
            return saleFormatRepository.FindById(area.ShippingSaleFormatId);
        }

        /// <summary>
        /// Checks only settings that were loaded. A missing center or location ends the check for
        /// that settings, because the group check below needs a center.
        /// </summary>
        public static void ValidateTakeOutProperties<T>(WorkplaceForEditionDTO data, Maybe<T> settings, Func<T, SaleCenter> getSaleCenter, string propertyName, Notification notification)
                    where T : TakeOutSettings
        {
            settings.Apply(
                s =>
                {
                    var saleCenter = getSaleCenter(s);
                    // The location is matched by exact name against the center's locations, so a
                    // renamed or removed location counts as deleted.
                    if (saleCenter == null || !saleCenter.Locations.Any(x => x.Name == s.NewOrderLocation.SaleLocationName))
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_POS_FROM_SMARTMENU_SETTINGS_HAS_A_DELETED_SALE_CENTER_OR_LOCATION, s.Name));
                        return;
                    }

                    // The center must be valid for all groups or for a group of this workplace.
                    if (!saleCenter.ValidForAllPosGroups && !saleCenter.ValidPosGroups.Select(x => x.Workplace.Id).Contains(data.Id))
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_NEW_LOCATION_FROM_SMARTMENU_SETTINGS_INVALID_FOR_THIS_WORKPLACE, s.NewOrderLocation.SaleCenterName, s.NewOrderLocation.SaleLocationName, s.Name));
                    }
                });
        }

        /// <summary>
        /// Adds at most one message. For a null customer the fiscal name in the message is an empty
        /// string.
        /// </summary>
        public static void ValidateTableOrderProperties<T>(WorkplaceForEditionDTO data, Maybe<T> settings, Func<T, Customer> getCustomer, string propertyName, Notification notification)
                    where T : TableOrderSettings
        {
            settings.Apply(
                s =>
                {
                    var customer = getCustomer(s);
                    // A customer whose lookup returns null is reported as invalid for this workplace.
                    if (customer == null || (!customer.ValidForAllPosGroups && !customer.ValidPosGroups.Select(x => x.Workplace.Id).Contains(data.Id)))
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_CUSTOMER_FROM_SMARTMENU_SETTINGS_INVALID_FOR_THIS_WORKPLACE, customer != null ? customer.FiscalName : string.Empty, s.Name));
                    }
                });
        }

        /// <summary>
        /// Checks the POS, the user and the payment method one after another. Each failure adds its
        /// own message, so one settings can report up to three problems.
        /// </summary>
        public static void ValidateCommonProperties<T>(WorkplaceForEditionDTO data, Maybe<T> settings, Func<T, PosBase> getPos, Func<T, User> getUser, Func<T, PaymentMethod> getMethod, string propertyName, Notification notification)
                    where T : SmartMenuOrderSettings
        {
            settings.Apply(
                s =>
                {
                    // The POS must belong to a group of this very workplace. Unlike the user and
                    // the payment method, an all-groups flag does not apply here.
                    var pos = getPos(s);
                    if (pos == null)
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_POS_FROM_SMARTMENU_SETTINGS_HAS_A_DELETED_POS, s.Name));
                    }
                    else if (pos.Group.Workplace.Id != data.Id)
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_POS_FROM_SMARTMENU_SETTINGS_INVALID_FOR_THIS_WORKPLACE, s.Name));
                    }

                    // The user is checked even when the POS failed.
                    var user = getUser(s);
                    if (user == null)
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_POS_FROM_SMARTMENU_SETTINGS_HAS_A_DELETED_USER, s.Name));
                    }
                    else if (!user.ValidForAllPosGroups && !user.ValidPosGroups.Select(x => x.Workplace.Id).Contains(data.Id))
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_USER_FROM_SMARTMENU_SETTINGS_INVALID_FOR_THIS_WORKPLACE, s.Name));
                    }

                    var method = getMethod(s);
                    if (method == null)
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_POS_FROM_SMARTMENU_SETTINGS_HAS_A_DELETED_PAYMENT_METHOD, s.Name));
                        // Skips the group check, which would need a non-null method.
                        return;
                    }

                    // Same group rule as for the user: the method passes if valid for all groups
                    // or for a group of this workplace.
                    if (!method.ValidForAllPosGroups && !method.ValidPosGroups.Select(x => x.Workplace.Id).Contains(data.Id))
                    {
                        notification.AddMessage(propertyName, Localize.Text(Res.Msg.MSG_PAYMENT_METHOD_FROM_SMARTMENU_SETTINGS_INVALID_FOR_THIS_WORKPLACE, s.Name));
                    }
                });
        }

        #endregion Common

        #endregion Methods
    }
}
