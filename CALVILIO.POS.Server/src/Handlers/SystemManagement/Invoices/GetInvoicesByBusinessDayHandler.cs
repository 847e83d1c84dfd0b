/*
 * Lists invoices between two business days, newest first, optionally limited to the sender's point
 * of sale. The sending user's IsTrainee flag is passed to the query.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Invoices
{
    public class GetInvoicesByBusinessDayHandler : AutoCommitMessageHandler<GetInvoicesByBusinesssDayRequest>
    {
        private readonly IInvoiceDAO dao;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;

        public GetInvoicesByBusinessDayHandler(IInvoiceDAO dao, IUserRepository userRepository, IPosRepository posRepository)
        {
            this.dao = dao;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetInvoicesByBusinesssDayRequest request)
        {
            // Both UserId and PosId must be present on the sender, since .Value throws on null.
            var user = userRepository.FindById(request.Sender.UserId.Value);
            var invoices = dao.FindByDateRange(request.FromBusinessDay, request.ToBusinessDay, user.IsTrainee);

            var pos = posRepository.FindById(request.Sender.PosId.Value);
            
            // Without IncludeFromOtherPointOfSales, only invoices whose PosId equals the master of
            // the sender's POS remain. For example, with master ID 7, an invoice from POS 3 is
            // dropped. Sorting by CreationDate descending happens after the filter.
            return new GetInvoicesByBusinesssDayResponse()
            {
                Invoices = (request.IncludeFromOtherPointOfSales ? invoices : invoices.Where(x => x.PosId == pos.Master.Id))
                            .OrderByDescending(x => x.CreationDate)
                            .ToArray()
            };
        }
    }
}
