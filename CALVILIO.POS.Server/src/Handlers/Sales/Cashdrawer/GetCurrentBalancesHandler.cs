/*
 * Reports the current balance of each payment method for the sender's point of sale. The point of
 * sale is loaded by id, the balance DAO produces its balances, and each balance is mapped into a
 * DTO from the business-day namespace aliased as DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
using DTO = CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetCurrentBalancesHandler : AutoCommitMessageHandler<GetCurrentBalancesRequest>
    {
        #region Constructor

        public GetCurrentBalancesHandler(IBalanceReportDAO dao, IMapper<Domain.Accounting.PaymentMethodBalance, DTO.PaymentMethodBalanceDTO> mapper, IPosRepository posRepository)
        {
            this.dao = dao;
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        #endregion

        private readonly IPosRepository posRepository = null!;
        private readonly IBalanceReportDAO dao = null!;
        private readonly IMapper<Domain.Accounting.PaymentMethodBalance, DTO.PaymentMethodBalanceDTO> mapper = null!;

        #region Overrides

        protected override AbstractMessage Process(GetCurrentBalancesRequest request)
        {
            var pos = posRepository.FindById(request.Sender.PosId!.Value);

            // Select uses the mapper's Map method group directly. ToArray forces every mapping to
            // run before the response is built.
            var balances = dao.GetCurrentBalances(pos).Select(mapper.Map).ToArray();

            return new GetCurrentBalancesResponse { Balances = balances };
        }

        #endregion

    }
}
