/*
 * Checks that the shipping products used by a workplace's delivery areas may be sold at that
 * workplace, on top of every check the base validator makes. Validate runs the base checks first,
 * then loads the chosen delivery settings and tests each area's shipping sale format. Both steps
 * add messages to one shared Notification. The repositories live in the base class; this class
 * reaches them through its protected field, Get and GetSaleFormat.
 */
namespace CALVILIO.POS.Server.Services.Impl
{
    using System;
    using System.Linq;
    using CALVILIO.Common.Extensions;
    using CALVILIO.Common.Validation;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;

    public class HubSmartMenuPaymentSettingsWorkplaceValidator : SmartMenuPaymentSettingsWorkplaceValidator
    {
        /// <summary>
        /// Passes every repository to the base class; this class stores none of its own.
        /// </summary>
        public HubSmartMenuPaymentSettingsWorkplaceValidator(ISmartMenuOrderSettingsRepository settingsRepository, IPosRepository posRepository, IUserRepository userRepository, IPaymentMethodRepository paymentMethodRepository, ISaleCenterRepository saleCenterRepository, ISaleFormatRepository saleFormatRepository, ICustomerRepository customerRepository)
            : base(settingsRepository, posRepository, userRepository, paymentMethodRepository, saleCenterRepository, saleFormatRepository, customerRepository)
        {
        }

        /// <summary>
        /// On the hub the shipping products of the delivery areas must also be valid for the
        /// workplace.
        /// </summary>
        public override Notification Validate(WorkplaceForEditionDTO data)
        {
            // The base may return early with no messages when no settings are chosen; the shipping
            // check still runs afterwards.
            var notification = base.Validate(data);
            // When the delivery id is 0, Get returns an empty Maybe without calling the
            // repository, so no area is checked.
            ValidateShippingSaleFormat(data, Get(data.SmartMenuPaymentSettings.DeliverySettings.Id, settingsRepository.FindById<DeliverySettings>), GetSaleFormat, notification);
            return notification;
        }

        /// <summary>
        /// Adds one message per delivery area whose shipping product is not sellable here; areas
        /// with ShippingSaleFormatId 0 have no shipping product and are skipped.
        /// </summary>
        public static void ValidateShippingSaleFormat(WorkplaceForEditionDTO data, Maybe<DeliverySettings> settings, Func<DeliveryArea, SaleFormat> getSaleFormat, Notification notification)
        {
            settings.Apply(
                s =>
                s.Areas.Where(area => area.ShippingSaleFormatId != 0)
                    .Each(
                        area =>
                        {
                            var saleFormat = getSaleFormat(area);
                            var family = saleFormat.Product.Family;
                            // The product passes if its family is valid for all groups or for a
                            // group whose workplace is this one.
                            if (family.ValidForAllPosGroups || family.ValidPosGroups.Select(x => x.Workplace.Id).Contains(data.Id))
                            {
                                return;
                            }

                            var categories = saleFormat.Product.GetCategories();
                            // Failing that, one category valid here is enough. For example, a
                            // family limited to another workplace plus one all-groups category
                            // passes.
                            if (categories.Any(c => c.ValidForAllPosGroups || c.ValidPosGroups.Select(x => x.Workplace.Id).Contains(data.Id)))
                            {
                                return;
                            }

                            notification.AddMessage("SmartMenuPaymentSettings.DeliverySettings", Localize.Text(Res.Msg.MSG_SALE_FORMAT_FROM_SMARTMENU_SETTINGS_INVALID_FOR_THIS_WORKPLACE, saleFormat.Name, s.Name, area.Name));
                        }));
        }
    }
}
