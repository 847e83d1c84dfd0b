/*
 * Turns prepared tickets into kitchen commands: per-printer preparation orders, a single summary,
 * cancellations, requests for already ordered items and ticket-moved notices. CreateOrigin yields
 * one origin per kitchen printer, holding the preparation number, location, table companions and
 * sales-order details. BuildCourses then groups the lines into courses through CoursesBuilder,
 * using print details looked up in that origin's language. Most Create methods are iterators, so
 * no work runs until the caller enumerates the result. That includes the assignment of preparation
 * numbers, which writes to the tickets themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Domain.Factories.Impl {
    public class KitchenCommandFactory : IKitchenCommandFactory {
        private readonly IPreparationCounterRepository preparationCounterRepository;
        private readonly ISaleFormatPrintDetailDAO printDetailDAO;
        private readonly IMenuTagProvider menuTagProvider;
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
        private readonly IPreparationTypeRepository preparationTypeRepository;
        private readonly ILineCancellationReasonRepository lineCancellationReasonRepository;

        public KitchenCommandFactory(IPreparationCounterRepository preparationCounterRepository,
            ISaleFormatPrintDetailDAO printDetailDAO, IMenuTagProvider menuTagProvider,
            ISalesOrderRepository salesOrderRepository, ICustomerRepository customerRepository,
            ISalesOrderDraftRepository salesOrderDraftRepository, IPreparationTypeRepository preparationTypeRepository,
            ILineCancellationReasonRepository lineCancellationReasonRepository) {
            this.preparationCounterRepository = preparationCounterRepository;
            this.printDetailDAO = printDetailDAO;
            this.menuTagProvider = menuTagProvider;
            this.salesOrderRepository = salesOrderRepository;
            this.customerRepository = customerRepository;
            this.salesOrderDraftRepository = salesOrderDraftRepository;
            this.preparationTypeRepository = preparationTypeRepository;
            this.lineCancellationReasonRepository = lineCancellationReasonRepository;
        }

        public IKitchenCommand CreatePreparationSummary(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user) {
            // The summary prints on an ad-hoc printer named "General" that uses the POS ticket
            // printer name. It is given every preparation type in the repository and the POS
            // template.
            KitchenPrinter printer = new KitchenPrinter("General", pos.TicketOptions.PrinterName, preparationTypeRepository.FindAll().ToArray(), pos.KitchenPrintTemplate, Array.Empty<PreparationType>());

            // The summary origin has no preparation number, location or sales-order info. No
            // preparation number is assigned on this path.
            KitchenCommandOrigin origin = CreateSummaryOrigin(preparedTickets, user, pos.KitchenPrintTemplate, printer);

            return new OrderSummaryKitchenCommand(origin, BuildCourses(preparedTickets, origin, ignorePreparationOrder: true));
        }

        public IEnumerable<IKitchenCommand> CreatePreparation(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user, bool isRepeatedOrder) {
            // The sequence is lazy: each printer's origin, and its preparation number side
            // effects, are produced only as the caller iterates.
            IEnumerable<KitchenCommandOrigin> origins = CreateOrigin(preparedTickets, user, pos.KitchenPrintTemplate, pos.KitchenPrinters, isRepeatedOrder);

            foreach (KitchenCommandOrigin origin in origins) {
                // Every origin is handed the lines of all tickets; the same print-detail lookup
                // repeats once per printer.
                yield return new OrderKitchenCommand(origin, BuildCourses(preparedTickets, origin));
            }
        }

        private IList<Course> BuildCourses(IEnumerable<PreparedTicket> preparedTickets, KitchenCommandOrigin origin, bool ignorePreparationOrder = false) {
            // Print details are fetched per call in the origin's language, so printers with
            // different languages each get their own lookup.
            var saleFormatPrintDetails = printDetailDAO.GetBy(origin.LanguageCode, preparedTickets).ToArray();
            var builder = new CoursesBuilder(origin, saleFormatPrintDetails, menuTagProvider.Get);

            if (ignorePreparationOrder) {
                builder.IgnorePreparationOrder();
            }

            foreach (PreparedLine preparedLine in preparedTickets.SelectMany(x => x.PreparedLines)) {
                builder.Add(preparedLine);
            }

            return builder.GetCourses();            
        }
        /// <summary>
        /// This overload takes an explicit set of lines rather than whole tickets.
        /// CreateOrderedItemsRequest uses it to build courses for the subset of lines of one
        /// preparation type.
        /// </summary>
        private IList<Course> BuildCourses(IEnumerable<PreparedLine> lines, KitchenCommandOrigin origin, bool ignorePreparationOrder = false)
        {
            var saleFormatPrintDetails = printDetailDAO.GetBy(origin.LanguageCode, lines).ToArray();

            var builder = new CoursesBuilder(origin, saleFormatPrintDetails, menuTagProvider.Get);

            if (ignorePreparationOrder)
            {
                builder.IgnorePreparationOrder();
            }

            foreach (PreparedLine preparedLine in lines)
            {
                builder.Add(preparedLine);
            }

            return builder.GetCourses();
        }

        public IEnumerable<IKitchenCommand> CreateCancellation(PreparedTicket preparedTicket, PosBase pos, User user) {
            IEnumerable<KitchenCommandOrigin> origins = CreateOrigin(preparedTicket.AsArray(), user, pos.KitchenPrintTemplate, pos.KitchenPrinters);

            // Printers that do not print cancellations produce no command at all.
            foreach (KitchenCommandOrigin origin in origins.Where(o => o.KitchenPrinter.PrintCancellations)) {
                var saleFormatPrintDetails = printDetailDAO.GetBy(origin.LanguageCode, preparedTicket).ToArray();
                var builder = new CoursesBuilder(origin, saleFormatPrintDetails, menuTagProvider.Get);

                // The ignored-reason list is read again for each printer origin.
                string[] ignoredReasons = lineCancellationReasonRepository.GetIgnoredKitchenReasons();

                // Lines whose cancel reason is in the ignored list are skipped. The command is
                // still yielded even if every line was filtered out.
                foreach (PreparedLine preparedLine in preparedTicket.PreparedLines.Where(x =>  !x.GetLine().CancelReason.IsIn(ignoredReasons))) {
                    builder.Add(preparedLine);
                }

                yield return new CancelKitchenCommand(origin, builder.GetCourses());
            }
        }

        public IEnumerable<IKitchenCommand> CreateOrderedItemsRequest(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user, RequestOrderedItemsMode mode) {
            // This is a deferred query, re-evaluated each time it is enumerated below.
            IEnumerable<PreparedLine> items = preparedTickets.SelectMany(x => x.PreparedLines);

            // If items have different preparation orders, logic should be changed.
            Check.Assert(items.GroupBy(x => x.PreparationOrder).Count() <= 1,
                "Todo los items deberían tener el mismo orden de preparación");

            IEnumerable<KitchenCommandOrigin> origins = CreateOrigin(preparedTickets, user, pos.KitchenPrintTemplate, pos.KitchenPrinters);

            foreach (KitchenCommandOrigin origin in origins) {
                var command = new RequestKitckenCommand(origin, mode);

                if (items.Any()) {
                    // Taking the order from the first item is only valid because of the assertion
                    // above. Every item shares one preparation order.
                    var order = items.First().PreparationOrder;
                    // A line with several preparation types appears under each of them. For
                    // example, line A with Grill and Bar goes into both the Grill and the Bar
                    // notification.
                    foreach (PreparationType type in items.SelectMany(x => x.PreparationTypes).Distinct()) {
                        PreparedLine[] filteredItems = items.Where(x => x.PreparationTypes.Contains(type)).ToArray();
                        command.Notify(type,
                            Localize.Text(origin.LanguageCode, Msg.MSG_PREPARED_ITEMS_REQUEST, order.Name),
                            BuildCourses(filteredItems, origin));
                    }
                }

                yield return command;
            }
        }

        public IEnumerable<IKitchenCommand> CreateTicketMovedNotification(Ticket originTicket, Ticket targetTicket, PosBase pos, User user) {
            // Only lines that are not cancelled and that require notification are included, each
            // wrapped whole through PreparedLine.All.
            PreparedLine[] orderedLines = originTicket.Lines
                .Where(l => !l.IsCancelled)
                .Where(l => l.PreparationMustBeNotified())
                .Select(PreparedLine.All)
                .ToArray();

            // Origins are built even when no line qualifies. Preparation numbers are then not
            // assigned, because EnsureTicketHasPreparationNumber requires lines.
            IEnumerable<KitchenCommandOrigin> origins = CreateOrigin(new PreparedTicket(originTicket, orderedLines).AsArray(), user, pos.KitchenPrintTemplate, pos.KitchenPrinters);

            foreach (KitchenCommandOrigin origin in origins) {
                var command = new MoveKitchenCommand(origin);

                // A command is yielded for every printer, but it carries notifications only when
                // there are lines and the location actually changed.
                if (orderedLines.Any() && !TicketLocationIsTheSame(originTicket, targetTicket)) {
                  
                    foreach (PreparationType type in orderedLines.SelectMany(x => x.PreparationTypes).Distinct()) {
                        // The notice carries only the message with both location descriptions, and
                        // no courses.
                        command.Notify(type,
                            Localize.Text(origin.LanguageCode, Msg.MSG_TICKET_MOVED_NOTIFICATION, originTicket.Location.FullDescription, targetTicket.Location.FullDescription),
                            Enumerable.Empty<Course>());
                    }
                }

                yield return command;
            }
        }

        /// <summary>
        /// Compares the same three location fields that CreateOrigin groups by. Two tickets count
        /// as the same place only when center id, center name and location name all match.
        /// </summary>
        private bool TicketLocationIsTheSame(Ticket originTicket, Ticket targetTicket)
        {
  
            bool equalCenter = originTicket.Location.SaleCenterId == targetTicket.Location.SaleCenterId;
            bool equalSaleCener = originTicket.Location.SaleCenterName == targetTicket.Location.SaleCenterName;
            bool equalSaleLocationNmae = originTicket.Location.SaleLocationName == targetTicket.Location.SaleLocationName;
            return (equalCenter && equalSaleCener && equalSaleLocationNmae);
        }

        private IEnumerable<KitchenCommandOrigin> CreateOrigin(IEnumerable<PreparedTicket> preparedTickets,
            User user, KitchenPrintTemplate template, IEnumerable<KitchenPrinter> printers,
            bool isRepeatedOrder = false) {

            // Exactly one location group is required. An empty ticket list also fails, since its
            // group count is zero.
            Check.Require(preparedTickets.GroupBy(x => new {
                x.Ticket.Location.SaleCenterId,
                x.Ticket.Location.SaleCenterName,
                x.Ticket.Location.SaleLocationName
            }).Count() == 1, "No se puede hacer un única preparación a partir de tickets de distintas ubicaciones");

            foreach(KitchenPrinter printer in printers) {
                // A printer's own template overrides the POS template.
                KitchenPrintTemplate printerTemplate = printer.KitchenPrintTemplate ?? template;

                // The number is ensured before formatting so that a freshly assigned number
                // appears in the string. Each loop uses the printer's template, so a ticket gets a
                // number if any printer's template shows the order id. Once assigned, it is never
                // replaced.
                EnsurePreparationNumber(preparedTickets, printerTemplate);
                string preparationNumber = FormatPreparationNumber(preparedTickets);
                string preparationLocation = FormatLocation(preparedTickets.Select(x => x.Ticket));
                int? preparationTableCompanions = SumTableCompanions(preparedTickets);

                // Each origin gets its own timestamp, truncated to seconds. The sale center comes
                // from the first ticket, which the location check above makes representative.
                yield return new KitchenCommandOrigin(preparationNumber, user.Name, SystemTime.NowTruncToSeconds(),
                    preparedTickets.First().Ticket.Location.SaleCenterId, preparationLocation, printerTemplate, printer,
                    preparationTableCompanions, isRepeatedOrder, GetSalesOrderInfo(preparedTickets));
            }

            // Runs only after the caller has enumerated every printer, using the POS template. A
            // ticket can therefore get a number even with no printers, but not if enumeration
            // stops early.
            EnsurePreparationNumber(preparedTickets, template);

        }

        private void EnsurePreparationNumber(IEnumerable<PreparedTicket> preparedTickets, KitchenPrintTemplate template) {
            // The tickets are materialized into a list, and each is checked in turn.
            preparedTickets.ToList().ForEach(x => EnsureTicketHasPreparationNumber(x, template));
        }

        private KitchenCommandOrigin CreateSummaryOrigin(IEnumerable<PreparedTicket> preparedTickets,
            User user, KitchenPrintTemplate template, KitchenPrinter printer) {
            return new KitchenCommandOrigin(string.Empty, user.Name, SystemTime.NowTruncToSeconds(),
                    preparedTickets.First().Ticket.Location.SaleCenterId, string.Empty, template, printer,
                    null, false, SalesOrderInfo.Empty());
        }

        private SalesOrderInfo GetSalesOrderInfo(IEnumerable<PreparedTicket> preparedTickets) {
            // A sales order is looked up only when all prepared tickets belong to one Ticket.
            // Several distinct tickets give no order.
            Maybe<SalesOrder> orderMaybe = preparedTickets.GroupBy(x => x.Ticket).Count() == 1
                ? salesOrderRepository.GetByTicketId(preparedTickets.First().Ticket.Id).ToMaybe()
                : Maybe<SalesOrder>.Empty;

            // The draft follows the same single-ticket rule as the order.
            Maybe<SalesOrderDraft> draftMaybe = preparedTickets.GroupBy(x => x.Ticket).Count() == 1
                ? salesOrderDraftRepository.FindByTicketId(preparedTickets.First().Ticket.Id).ToMaybe()
                : Maybe<SalesOrderDraft>.Empty;

            // The buyer comes from the sales order if there is one, else from the first ticket's
            // customer, else a new empty BuyerCustomer.
            BuyerCustomer buyerCustomer = orderMaybe.Convert(x => x.Customer)
                .GetValueOr(preparedTickets.First().Ticket.Customer ?? new BuyerCustomer());

            // An unknown customer id falls back to a new Customer, so the telephone read below
            // always has an object to read from.
            Customer customer = customerRepository.FindById(buyerCustomer.Id) ?? new Customer();

            // Preference order: the sales order with the customer's telephone, then the draft with
            // the full customer, then empty info.
            return orderMaybe.Convert(x => SalesOrderInfo.Create(x, customer.Telephone))
                    .GetValueOr(draftMaybe
                        .Convert(x => SalesOrderInfo.Create(x, customer))
                        .GetValueOr(SalesOrderInfo.Empty()));
        }

        public static string FormatLocation(IEnumerable<Ticket> tickets) {
            TicketLocation firstTicketLocation = tickets.First().Location;
            string unrelatedLocation = $"{firstTicketLocation.SaleCenterName} {firstTicketLocation.SaleLocationName}";

            if (tickets.Count() > 1) {
                return $"{unrelatedLocation}/*";
            }

            string friendlyName = tickets.Single().FriendlyName;
            if (!string.IsNullOrEmpty(friendlyName)) {
                return $"{unrelatedLocation}/{friendlyName}";
            }

            return unrelatedLocation;
        }

        public static string FormatLocation(Ticket ticket) {
            TicketLocation firstTicketLocation = ticket.Location;
            string unrelatedLocation = firstTicketLocation.SaleCenterName + " " + firstTicketLocation.SaleLocationName;

            string friendlyName = ticket.FriendlyName;
            if (!string.IsNullOrEmpty(friendlyName)) {
                return unrelatedLocation + "/" + friendlyName;
            }

            return unrelatedLocation;
        }

        /// <summary>
        /// Returns null only when no ticket has a companion count; otherwise missing counts add
        /// zero. For example, 2, null and 3 give 5, while all null gives null.
        /// </summary>
        public static int? SumTableCompanions(IEnumerable<PreparedTicket> preparedTickets) {
            int? preparationTableCompanions = null;
            if (preparedTickets.Any(x => x.Ticket.TableCompanions.HasValue)) {
                preparationTableCompanions = preparedTickets.Sum(x => x.Ticket.TableCompanions.GetValueOrDefault());
            }

            return preparationTableCompanions;
        }

        /// <summary>
        /// Tickets without a number are skipped. For example, 12, null and 15 give "12/15", and no
        /// numbers at all give an empty string.
        /// </summary>
        public static string FormatPreparationNumber(IEnumerable<PreparedTicket> preparedTickets)
        {
            return string.Join("/",
                preparedTickets.Select(x => x.Ticket.PreparationNumber).Where(x => x.HasValue).Select(x => x.ToString()).ToArray());
        }

        /// <summary>
        /// Takes the next counter value only when the ticket has no number yet, the template shows
        /// the order id and the ticket has lines. The ticket is changed in place, so later calls
        /// and formatting see the new number.
        /// </summary>
        public void EnsureTicketHasPreparationNumber(PreparedTicket preparedTicket, KitchenPrintTemplate kitchenPrintTemplate) {
            if (!preparedTicket.Ticket.PreparationNumber.HasValue && kitchenPrintTemplate.ShowOrderId && preparedTicket.PreparedLines.Any()) {
                preparedTicket.Ticket.PreparationNumber = preparationCounterRepository.Get().GetNextNumber();
            }
        }
    }
}
