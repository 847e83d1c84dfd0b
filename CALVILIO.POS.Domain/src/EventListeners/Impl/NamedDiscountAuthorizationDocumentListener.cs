/*
 * Prints an authorization document when a named discount is applied to a ticket line or to the
 * whole ticket. Both handlers return early when no named discount is applied, when it has no
 * authorizer, or when the discount definition does not ask for the document. Otherwise they build
 * a description and choose the user and the cash amount by discount mode. The shared CreateData
 * resolves user names and the location label. The result is sent to the printing service with the
 * language and printer from the opener POS's invoice options.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Services;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class NamedDiscountAuthorizationDocumentListener : IDomainEventListener<TicketLineDiscountChangedEvent>,
                                                              IDomainEventListener<TicketDiscountChangedEvent>
    {
        private readonly INamedDiscountAuthorizationPrintingService service;
        private readonly IUserRepository userRepository;
        private readonly INamedDiscountRepository namedDiscountRepository;

        public NamedDiscountAuthorizationDocumentListener(INamedDiscountAuthorizationPrintingService service, IUserRepository userRepository, INamedDiscountRepository namedDiscountRepository)
        {
            this.service = service;
            this.userRepository = userRepository;
            this.namedDiscountRepository = namedDiscountRepository;
        }

        public void Notify(TicketLineDiscountChangedEvent args)
        {
            var appliedNamedDiscount = args.Line.AppliedNamedDiscount;
            // The line's named discount is compared against the Null object; a line without one
            // prints nothing.
            if (appliedNamedDiscount.Equals(Offers.AppliedNamedDiscount.Null))
            {
                return;
            }

            // The definition is loaded before the authorizer test, so the lookup runs even for
            // discounts that are then skipped.
            var namedDiscount = namedDiscountRepository.FindById(appliedNamedDiscount.Id);

            if (!appliedNamedDiscount.AuthorizerId.HasValue || !namedDiscount.PrintAuthorizationDocument)
            {
                return;
            }

            // The 0.### format shows up to three decimals and drops trailing zeros: 2 prints as
            // "2", 1.5 as "1.5", and 0.1234 as "0.123".
            string description = $"\t{args.Line.Quantity:0.###} x {args.Line.Product.SaleFormatName}";
            if (args.Line.Addins.Count > 0)
            {
                // Each add-in goes on its own line, indented further than the product and led by a
                // localized prefix.
                args.Line.Addins.Each(a => description += "\n\t  " + Localize.Text(Msg.MSG_WITH_ADDIN) + a.SaleFormatName);
            }
            var language = args.Ticket.OpenerPos.BasicInvoiceOptions.PrintTemplate.LanguageCode;
            var printer = args.Ticket.OpenerPos.BasicInvoiceOptions.PrinterName;
            // Cash mode reports the user who set the cash discount; every other mode reports the
            // user who set the discount rate.
            int? userId = appliedNamedDiscount.Mode == DiscountMode.Cash ? args.Line.CashDiscountValue.UserId : args.Line.DiscountRateValue.UserId;
            // In non-cash modes the percentage is turned into its cash amount, so the document
            // always shows money.
            decimal cashDiscount = appliedNamedDiscount.Mode == DiscountMode.Cash ? args.Line.CashDiscount : args.Line.DiscountPercentageInCash;
            service.PrintAuthorization(language, CreateData(args.Ticket, userId, namedDiscount.Name, args.Line.AppliedNamedDiscount, description, cashDiscount), printer);
        }

        private Printing.Data.NamedDiscountAutorizationData CreateData(Ordering.Ticket ticket, int? userId, string discountType,
                                                                  Offers.AppliedNamedDiscount appliedNamedDiscount, string description,
                                                                  decimal cashDiscount)
        {
            // Both callers reach this point only after checking that AuthorizerId has a value, so
            // .Value does not throw here.
            var authorizerUser = userRepository.FindById(appliedNamedDiscount.AuthorizerId.Value);
            // With no user id, the printed name is that of User.Null.
            var appliedUser = userId.HasValue ? userRepository.FindById(userId.Value) : User.Null;
            // The label is built as sale center, slash, sale location, for example "Main/Terrace".
            var saleCenter = ticket.Location.SaleCenterName + "/" + ticket.Location.SaleLocationName;
            // Math.Abs keeps the printed amount non-negative whatever sign the discount is stored
            // with; -5 prints as 5.
            return new Printing.Data.NamedDiscountAutorizationData(ticket.Id, appliedUser.Name, appliedNamedDiscount.AuthorizationCode,
                                             authorizerUser.Name, discountType, Math.Abs(cashDiscount), saleCenter, description);
        }

        public void Notify(TicketDiscountChangedEvent args)
        {
            var appliedNamedDiscount = args.Ticket.AppliedNamedDiscount;
            if (appliedNamedDiscount.Equals(Offers.AppliedNamedDiscount.Null))
            {
                return;
            }

            var namedDiscount = namedDiscountRepository.FindById(appliedNamedDiscount.Id);

            if (!appliedNamedDiscount.AuthorizerId.HasValue || !namedDiscount.PrintAuthorizationDocument)
            {
                return;
            }

            // A whole-ticket discount has no quantity or product, so its description is only the
            // localized discount label.
            string description = "\t" + Localize.Text(Msg.MSG_TICKET_FOOTER_DISCOUNT);
            // Same mode rule as for lines, but read from the ticket's own cash and rate discount
            // values.
            int? userId = appliedNamedDiscount.Mode == DiscountMode.Cash
                              ?  args.Ticket.CashDiscountValue.UserId
                              : args.Ticket.DiscountRateValue.UserId;
            var language = args.Ticket.OpenerPos.BasicInvoiceOptions.PrintTemplate.LanguageCode;
            var printer = args.Ticket.OpenerPos.BasicInvoiceOptions.PrinterName;
            decimal cashDiscount = appliedNamedDiscount.Mode == DiscountMode.Cash ? args.Ticket.CashDiscount : args.Ticket.DiscountPercentageInCash;
            service.PrintAuthorization(language, CreateData(args.Ticket, userId, namedDiscount.Name, args.Ticket.AppliedNamedDiscount, description, cashDiscount), printer);
        }

    }
}
