/*
 * Checks an internal customer's edition data before saving and returns every problem found as
 * notification messages, with an empty array meaning the data passed.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalCustomer
{
    public class ValidateInternalCustomerHandler : AbstractMessageHandler<ValidateInternalCustomerRequest>
    {
        private readonly IInternalCustomerRepository internalCustomerRepository;
        private readonly ICustomerRepository customerRepository;

        public ValidateInternalCustomerHandler (IInternalCustomerRepository internalCustomerRepository,
                                                ICustomerRepository customerRepository)
        {
            this.internalCustomerRepository = internalCustomerRepository;
            this.customerRepository = customerRepository;
        }

        /// <summary>
        /// Handle is overridden directly on AbstractMessageHandler rather than Process; all three
        /// checks always run, so several messages can come back together.
        /// </summary>
        public override AbstractMessage Handle(ValidateInternalCustomerRequest message)
        {
            var messages = new List<NotificationMessageDTO>();

            var customer = customerRepository.FindById(message.Data.Customer.Id);
            // The comparison is also true when the customer or its price list is missing, so a
            // customer id that finds nothing still gets this message.
            if (customer?.PriceList?.TicketType != TicketType.VatNotIncluded)
            {
                messages.Add(new NotificationMessageDTO()
                {
                    PropertyName = "Customer",
                    MessageText = Localize.Text(Res.Msg.MSG_INTERNAL_CUSTOMER_CUSTOMER_MUST_HAVE_A_PRICE_LIST_WITHOUT_VAT)
                });
            }

            // A null customer fails the == true test, so this rule only fires for a loaded
            // customer that applies a surcharge.
            if (customer?.ApplySurcharge == true)
            {
                messages.Add(new NotificationMessageDTO()
                {
                    PropertyName = "Customer",
                    MessageText = Localize.Text(Res.Msg.MSG_INTERNAL_CUSTOMER_CUSTOMER_CANNOT_APPLY_SURCHARGE)
                });
            }

            // Other internal customers already bound to the same warehouse count as a clash, while
            // the record being validated is excluded by its Id; for example, if Data.Id is 7 and
            // record 5 uses the same warehouse, record 5 is found and its Id goes into the message
            // text.
            var internalCustomers = internalCustomerRepository.FindAll().Where(x => x.CustomerWarehouse.Id == message.Data.CustomerWarehouse.Id
                                                                                   && !(x.Id == message.Data.Id)).ToArray();
            if (internalCustomers.Any())
            {
                messages.Add(new NotificationMessageDTO()
                {
                    PropertyName = "CustomerWarehouse",
                    MessageText = Localize.Text(Res.Msg.MSG_INTERNAL_CUSTOMER_DATA_CANNOT_BE_REPEATED, internalCustomers.First().Id)
                });
            }

            return new ValidateInternalCustomerResponse()
            {
                Notification = new NotificationDTO()
                {
                    Messages = messages.ToArray()
                }
            };
        }
    }
}
