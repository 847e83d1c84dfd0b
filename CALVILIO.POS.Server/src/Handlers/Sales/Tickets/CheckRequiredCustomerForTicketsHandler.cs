namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.Common.DBC;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    using System.Linq;

    /// <summary>
    /// Checks that the customer on a set of tickets fits every payment method that requires a
    /// customer.
    /// </summary>
    public class CheckRequiredCustomerForTicketsHandler : AutoCommitMessageHandler<CheckRequiredCustomerForTicketsRequest>
    {
        private readonly ITicketRepository ticketRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly ICollectAmountFactory paymentMapper;

        public CheckRequiredCustomerForTicketsHandler(ITicketRepository ticketRepository, ICustomerRepository customerRepository, 
            ICollectAmountFactory paymentMapper)
        {
            this.ticketRepository = ticketRepository;
            this.customerRepository = customerRepository;
            this.paymentMapper = paymentMapper;
        }

        protected override AbstractMessage Process(CheckRequiredCustomerForTicketsRequest request)
        {
            // Valido que vengan tickets y que sean de un mismo cliente:
            Check.Require(request.TicketIds.Any(), "Debería llegar al menos un Id de ticket");
            var tickets = request.TicketIds.Select(x => this.ticketRepository.GetForReadOnly(x)).ToArray();
            // A ticket without a customer counts as id -1, so mixing tickets with and without a
            // customer also fails this check.
            Check.Require(tickets.Select(x => x.Customer.ToMaybe().Convert(c => c.Id).GetValueOr(-1)).Distinct().Count() == 1, "No se pueden validar pagos de tickets de distintos clientes");

            // Obtengo el cliente asociado
            var customer = tickets[0].Customer != null ? this.customerRepository.FindById(tickets[0].Customer.Id) : null;

            // New payments are built for the POS that opened the first ticket.
            var result = CheckRequiredCustomer(tickets, customer, paymentMapper.Create(tickets[0].OpenerPos, request.NewPayments));

            return new CheckRequiredCustomerForTicketsResponse() { Result = result };
        }


        /// <summary>
        /// Existing and new payments are merged per method; a method whose payments net to zero is
        /// ignored, so a payment that was fully reversed does not demand a customer.
        /// </summary>
        public static CheckRequiredCustomerResultDTO CheckRequiredCustomer(Domain.Ordering.Ticket[] tickets, Maybe<Customer> customer, params CollectAmount[] newPayments)
        {
            var currentTicketPayments = tickets.SelectMany(t => t.Payments)
                .Where(x => x.Method.RequireCustomer)
                .Select(x => new CollectAmount(x.Pos, x.Method, x.PaidAmount - x.ChangeAmount, 0m, "", null)).ToArray();
            var paymentsMethods = (newPayments ?? new CollectAmount[0]).Where(x => x.Method.RequireCustomer).ToArray();
            var allPaymentMethods = currentTicketPayments.Concat(paymentsMethods);
            var paymentMethods = allPaymentMethods
                .GroupBy(x => x.Method).Where(group => group.Sum(x => x.Paid) != decimal.Zero).Select(group => group.Key).Distinct().ToArray();

            // Si no tengo metodos que requieran cliente, no valido nada:
            if (!paymentMethods.Any()) return new CheckRequiredCustomerResultDTO() { IsValid = true };

            // Si tengo métodos distintos que requieren tipo de cliente, no me fijo mas nada, no se puede hacer:
            var requiredCustomerTypes = paymentMethods.Select(x => x.RequiredCustomerType).Where(x => !Equals(x, CustomerType.Null)).Distinct().ToArray();
            // Only methods that ask for a specific customer type count here; several methods
            // needing a customer but no type still pass this step.
            if (requiredCustomerTypes.Count() > 1) return new CheckRequiredCustomerResultDTO()
            {
                IsValid = false,
                ErrorMessage = Localize.Text(Res.Msg.MSG_INVALID_PREVIOUS_PAYMENTS_WITH_DIFFERENT_CUSTOMER_TYPES, string.Join(", ", paymentMethods.Select(x => x.Name).ToArray()))
            };

            // After the previous check this holds zero or one type; null means no specific type is
            // required.
            var requiredCustomerType = requiredCustomerTypes.SingleOrDefault();

            // Tengo que tener al menos un método que requiera cliente, valido que el cliente del ticket coincida con dicho tipo
            if (customer.HasValue)
            {
                // Si el método de pago no requiere tipo de cliente, lo dejo pasar asi:
                if (requiredCustomerType == null) return new CheckRequiredCustomerResultDTO() { IsValid = true };

                // Si el tipo de cliente del ticket coincide con el esperado, también está OK:
                if (Equals(customer.Convert(x => x.Type).GetValueOr(CustomerType.Null), requiredCustomerType))
                    return new CheckRequiredCustomerResultDTO() { IsValid = true };

                // Si no coincide es inválido, informo que es incompatible:
                return new CheckRequiredCustomerResultDTO()
                {
                    IsValid = false,
                    ErrorMessage = Localize.Text(Res.Msg.MSG_INVALID_TICKET_CUSTOMER_TYPE, requiredCustomerType.Name, GetMethodNames(paymentMethods, requiredCustomerType))
                };
            }
            else
            {
                // Si no hay cliente: tengo que validar que hay un tipo de cliente específico esperado
                if (requiredCustomerType != null)
                    return new CheckRequiredCustomerResultDTO()
                    {
                        IsValid = false,
                        ErrorMessage = Localize.Text(Res.Msg.MSG_CUSTOMER_OF_SPECIFIC_TYPE_IS_REQUIRED, GetMethodNames(paymentMethods, requiredCustomerType), requiredCustomerType.Name)
                    };

                // Si no, indicar que el cliente es requerido:
                return new CheckRequiredCustomerResultDTO()
                {
                    IsValid = false,
                    ErrorMessage = Localize.Text(Res.Msg.MSG_CUSTOMER_IS_REQUIRED, GetMethodNames(paymentMethods))
                };
            }
        }


        /// <summary>
        /// Without a required type every method is listed; otherwise only the methods that ask for
        /// that type.
        /// </summary>
        private static string GetMethodNames(PaymentMethod[] paymentMethods, CustomerType requiredCustomerType = null)
        {
            if (requiredCustomerType == null) return string.Join(", ", paymentMethods.Select(x => x.Name).ToArray());

            return string.Join(",", paymentMethods.Where(x => Equals(x.RequiredCustomerType, requiredCustomerType)).Select(x => x.Name).ToArray());
        }
    }
}
