/*
 * Checks Smart Menu order settings and returns every problem found as a message tagged with a
 * property name, rather than stopping at the first problem. Process runs a fixed series of checks,
 * and each one appends to a single shared list. Common fields are always checked. Table order,
 * delivery and take-away checks run only for their own type, and one further group covers both
 * delivery and take-away. An empty message list means no check fired. The repositories are only
 * read: for name uniqueness, the customer's surcharge flag and the product behind each shipping
 * sale format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class ValidateSmartMenuOrderSettingsHandler : AutoCommitMessageHandler<ValidateSmartMenuOrderSettingsRequest>
    {
        /// <summary>
        /// Supplies the existing settings, which are compared with the new name to test uniqueness.
        /// </summary>
        private readonly ISmartMenuOrderSettingsRepository repository;
        /// <summary>
        /// Used only for delivery areas, to see whether a shipping format's product is sold by size
        /// and color.
        /// </summary>
        private readonly ISaleFormatRepository saleFormatRepository;
        /// <summary>
        /// Used only for table orders, to read the chosen customer's ApplySurcharge flag.
        /// </summary>
        private readonly ICustomerRepository customerRepository;

        public ValidateSmartMenuOrderSettingsHandler(ISmartMenuOrderSettingsRepository repository,
            ISaleFormatRepository saleFormatRepository, ICustomerRepository customerRepository)
        {
            this.repository = repository;
            this.saleFormatRepository = saleFormatRepository;
            this.customerRepository = customerRepository;
        }

        /// <summary>
        /// The order of these calls sets the order of the messages. Each validator only appends, so
        /// every group runs no matter what earlier groups found.
        /// </summary>
        protected override AbstractMessage Process(ValidateSmartMenuOrderSettingsRequest request)
        {
            var dto = request.Data;
            var messages = new List<NotificationMessageDTO>();
            ValidateCommonProperties(dto, messages);
            ValidateTableOrderProperties(dto, messages);
            ValidateTakeOutProperties(dto, messages);
            ValidateDeliveryProperties(dto, messages);
            ValidateTakeAwayProperties(dto, messages);

            return new ValidateSmartMenuOrderSettingsResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages.ToArray()
                }
            };
        }

        /// <summary>
        /// Runs only for TableOrder. An Id of 0 means no customer was chosen, and a positive Id
        /// leads to a repository lookup. A negative Id gets neither message.
        /// </summary>
        private void ValidateTableOrderProperties(SmartMenuOrderSettingsForEditionDTO dto,
            List<NotificationMessageDTO> messages)
        {
            if (dto.Type != CALVILIO.POS.Common.Delivery.SmartMenuOrderSettingsType.TableOrder)
                return;

            if (dto.TableOrderCustomer.Id == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "TableOrderCustomer",
                    MessageText = Localize.Text(Res.Msg.MSG_CUSTOMER_MUST_BE_SELECTED)
                });

            if (dto.TableOrderCustomer.Id > 0 && customerRepository.FindById(dto.TableOrderCustomer.Id).ApplySurcharge)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "TableOrderCustomer",
                    MessageText = Localize.Text(Res.Msg.MSG_TABLE_ORDER_CUSTOMER_MUST_NOT_HAVE_SURCHARGE)
                });

            // With both payment options off, the same text is added twice, once for each property.
            if (!dto.PayOnDelivery && !dto.PayOnOrder)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "PayOnDelivery",
                    MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_PAYMENT_MUST_BE_ALLOWED)
                });
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "PayOnOrder",
                    MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_PAYMENT_MUST_BE_ALLOWED)
                });
            }
        }

        /// <summary>
        /// Runs only for Delivery settings.
        /// </summary>
        private void ValidateDeliveryProperties(SmartMenuOrderSettingsForEditionDTO dto,
            List<NotificationMessageDTO> messages)
        {
            if (dto.Type != CALVILIO.POS.Common.Delivery.SmartMenuOrderSettingsType.Delivery)
                return;

            // An empty area list is reported but does not stop the method. The steps below then
            // find no Ids and return.
            if (dto.DeliveryAreas.Length == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "DeliveryAreas",
                    MessageText = Localize.Text(Res.Msg.MSG_MUST_CREATE_A_DELIVERY_AREA)
                });

            // Ids of 0 or less mean no shipping format was chosen and are skipped. Distinct makes
            // the lookup ask for each format once: for areas with Ids 5, 0 and 5, only 5 is
            // queried.
            var saleFormatsIds = dto.DeliveryAreas.Select(x => x.ShippingSaleFormat.Id)
                .Where(id => id > 0)
                .Distinct()
                .ToArray();

            // Returning here means FindByIds is never called with an empty array.
            if (!saleFormatsIds.Any())
                return;

            var saleFormats = saleFormatRepository.FindByIds(saleFormatsIds).ToArray();
            var shippingFormatsIdsWithSizeAndColor = saleFormats.Where(x => x.Product.IsSoldBySizeAndColor)
                .Select(x => x.Id).ToArray();

            // The bad format Ids are matched back to the areas, so the message lists area names.
            // Two areas sharing one bad format are both listed.
            var wrongSaleFormats = dto.DeliveryAreas.Where(x => x.ShippingSaleFormat.Id.IsIn(shippingFormatsIdsWithSizeAndColor))
                .Select(x => x.Name).ToArray();

            if (wrongSaleFormats.Any())
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "DeliveryAreas",
                    MessageText = Localize.Text(Res.Msg.MSG_DELIVERY_AREA_PRODUCT_CANT_HAVE_SIZE_AND_COLOR,
                        string.Join(", ", wrongSaleFormats))
                });
        }

        /// <summary>
        /// Runs only for TakeAway. A minimum order of 0 passes, but a delivery time of 0 is
        /// rejected.
        /// </summary>
        private void ValidateTakeAwayProperties(SmartMenuOrderSettingsForEditionDTO dto,
            List<NotificationMessageDTO> messages)
        {
            if (dto.Type != CALVILIO.POS.Common.Delivery.SmartMenuOrderSettingsType.TakeAway)
                return;

            if (dto.TakeAwayMinOrderAmount < 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "TakeAwayMinOrderAmount",
                    MessageText = Localize.Text(Res.Msg.MSG_QUANTITY_MUST_BE_GREATER_OR_EQUAL_TO_ZERO)
                });

            if (dto.TakeAwayDeliveryTimeInMinutes <= 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "TakeAwayDeliveryTimeInMinutes",
                    MessageText = Localize.Text(Res.Msg.MSG_TIME_MUST_BE_GREATER_THAN_ZERO)
                });
        }

        /// <summary>
        /// Runs for every settings type.
        /// </summary>
        private void ValidateCommonProperties(SmartMenuOrderSettingsForEditionDTO dto,
            IList<NotificationMessageDTO> messages)
        {
            var names = repository.FindAll();
            // Trim makes a name made only of spaces count as empty. It also means dto.Name must
            // not be null.
            if (string.IsNullOrEmpty(dto.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_NAME_CANNOT_BE_EMPTY)
                });
            }
            else
            {
                // The comparison lowercases both sides and ignores the record with the same Id, so
                // saving settings under their own name is not a clash. Only the new name is
                // trimmed: "Bar " matches a stored "bar", but not a stored "bar ".
                if (names.Any(n => n.Name.ToLower() == dto.Name.Trim().ToLower() && n.Id != dto.Id))
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Name",
                        MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_BE_UNIQUE)
                    });
            }

            // For Pos, User and PaymentMethod alike, an Id of 0 means nothing was selected.
            if (dto.Pos.Id == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Pos",
                    MessageText = Localize.Text(Res.Msg.MSG_POS_MUST_BE_SELECTED)
                });

            if (dto.User.Id == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "User",
                    MessageText = Localize.Text(Res.Msg.MSG_USER_MUST_BE_SELECTED)
                });

            if (dto.PaymentMethod.Id == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "PaymentMethod",
                    MessageText = Localize.Text(Res.Msg.MSG_PAYMENT_MUST_BE_SELECTED)
                });
        }

        /// <summary>
        /// Runs for both Delivery and TakeAway, so those types get these checks on top of their
        /// own.
        /// </summary>
        private void ValidateTakeOutProperties(SmartMenuOrderSettingsForEditionDTO dto,
            IList<NotificationMessageDTO> messages)
        {
            if (!dto.Type.IsIn(SmartMenuOrderSettingsType.Delivery, SmartMenuOrderSettingsType.TakeAway))
                return;

            if (dto.Services.Length == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Services",
                    MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_SERVICE_IS_REQUIRED)
                });

            // The explicit null test is needed because the lifted comparison null < 2 is false. A
            // value of 1 is reported, while 2 passes.
            if (dto.AllowOrdersForAnotherDay && (dto.MaxOrdersDays < 2 || dto.MaxOrdersDays == null))
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "MaxOrdersDays",
                    MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_TWO_ORDER_DAYS_ARE_REQUIRED)
                });

            // A new paid order cannot be set to Rejected while an invoice is emitted for new paid
            // orders.
            if (dto.EmitInvoiceOnNewPaidOrder && dto.NewPaidOrderStatus == CALVILIO.POS.Common.Restaurant.DeliveryStatus.Rejected)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "NewPaidOrderStatus",
                    MessageText = Localize.Text(Res.Msg.MSG_CANNOT_REJECT_AN_INVOICED_ORDER)
                });

            // Turning on any one of the seven notify flags requires an email account. With all
            // seven off, no account is needed.
            if ((dto.NotifyOnAccepted || dto.NotifyOnDelivered || dto.NotifyOnDelivering || dto.NotifyOnPrepared ||
                 dto.NotifyOnPreparing || dto.NotifyOnReceived || dto.NotifyOnRejected) && dto.EmailAccount.Id == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "EmailAccount",
                    MessageText = Localize.Text(Res.Msg.MSG_EMAIL_ACCOUNT_REQUIRED)
                });

            // The location counts as chosen by its SaleCenterId alone.
            if (dto.NewOrderLocation.SaleCenterId == 0)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "NewOrderLocation",
                    MessageText = Localize.Text(Res.Msg.MSG_LOCATION_MUST_BE_SELECTED)
                });
        }
    }
}
