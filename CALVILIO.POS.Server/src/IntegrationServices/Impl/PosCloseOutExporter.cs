/*
 * Exports the point-of-sale close-outs of one business day for the requested workplaces.
 * GetItemsToExport asks the repository for that day's close-outs and maps each one with ToModel.
 * ToModel flattens the ids of the POS, workplace and users, totals the per-method balances, and
 * copies those balances ordered by payment method id.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using System.Collections.Generic;
    using System.Linq;

    using Bus.IntegrationServices.DTOs;

    using Domain.Repositories;
    using Domain.Accounting;


    /// <summary>
    /// Exports close-outs of a single business day, filtered by workplace.
    /// </summary>
    public class PosCloseOutExporter<TDocument> : Exporter<TDocument, PosCloseOutModel>
    {
        /// <summary>
        /// Source of close-outs; it is set by the constructor and only read afterwards.
        /// </summary>
        private readonly IPosCloseOutRepository repository;

        public PosCloseOutExporter(IModelWriter<TDocument> writer, IPosCloseOutRepository repository) : base(writer)
        {
            this.repository = repository;
        }

        protected override string ElementName => "PosCloseOuts";

        /// <summary>
        /// The mapping is deferred by Select, so each close-out is converted only when the caller
        /// enumerates the result.
        /// </summary>
        protected override IEnumerable<PosCloseOutModel> GetItemsToExport(ExportDataParamsDTO @params)
        {
            // The same day is passed as both start and end of the range.
            return repository
                .GetBetweenBusinessDays(@params.BusinessDay, @params.BusinessDay, @params.WorkplaceIds)
                .Select(ToModel);
        }

        /// <summary>
        /// Public and static, so a close-out can be mapped without an exporter instance. The header
        /// amounts are sums over Balances. For example, balances with initial amounts 100 and 50
        /// give an InitialAmount of 150, and an empty Balances gives 0 for all three amounts. Pos,
        /// Pos.Workplace, OpenerUser and CloserUser must be non-null, because their Id is read
        /// directly.
        /// </summary>
        public static PosCloseOutModel ToModel(PosCloseOut closeOut)
        {
            // Balances is enumerated four times: three sums and one ordered copy. The copy is
            // materialised with ToArray, so the model holds an array and not a lazy query.
            return new PosCloseOutModel
            {
                Id = closeOut.Id,

                PosId = closeOut.Pos.Id,
                WorkplaceId = closeOut.Pos.Workplace.Id,
                BusinessDay = closeOut.BusinessDay,

                InitialAmount = closeOut.Balances.Sum(x => x.InitialAmount),
                ExpectedEndAmount = closeOut.Balances.Sum(x => x.ExpectedEndAmount),
                ActualEndAmount = closeOut.Balances.Sum(x => x.ActualEndAmount),

                Incident = closeOut.Incident,

                OpenDate = closeOut.OpenDate,
                OpenerUserId = closeOut.OpenerUser.Id,

                CloseDate = closeOut.CloseDate,
                CloserUserId = closeOut.CloserUser.Id,

                VerificationCode = closeOut.VerificationCode,
                Balances = closeOut.Balances
                    .OrderBy(x => x.Method.Id)
                    .Select(x => new PaymentMethodBalanceModel
                    {
                        PaymentMethodId = x.Method.Id,
                        InitialAmount = x.InitialAmount,
                        ExpectedEndAmount = x.ExpectedEndAmount,
                        ActualEndAmount = x.ActualEndAmount
                    })
                    .ToArray()
            };
        }
    }
}
