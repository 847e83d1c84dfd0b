/*
 * Exports the cash transactions of one business day as CashTransactionModel items under the
 * CashTransactions element. GetItemsToExport reads them from the injected repository, filtered by
 * the requested workplaces. It then maps each entity through the static ToModel, which replaces
 * the related POS, workplace and user with their ids.
 */
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;
using System;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class CashTransactionExporter<TDocument> : Exporter<TDocument, CashTransactionModel>
    {
        private readonly ICashTransactionRepository repository;

        public CashTransactionExporter(IModelWriter<TDocument> writer, ICashTransactionRepository repository)
            : base(writer)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Element name handed to the base exporter for this collection.
        /// </summary>
        protected override string ElementName
        {
            get { return "CashTransactions"; }
        }

        protected override IEnumerable<CashTransactionModel> GetItemsToExport(ExportDataParamsDTO @params)
        {
            // Passing BusinessDay as both bounds narrows the range to a single day, so day D
            // yields D to D. WorkplaceIds filters further. Select is deferred, so the mapping runs
            // when the result is enumerated.
            return repository.FindBetweenBusinessDay(@params.BusinessDay, @params.BusinessDay, @params.WorkplaceIds)
                    .Select(ToModel);
        }

        /// <summary>
        /// Pos, Pos.Workplace and User are dereferenced for their Ids, so each must be non-null or
        /// a NullReferenceException is thrown. The entity's Provider is exported under the name
        /// Supplier.
        /// </summary>
        public static CashTransactionModel ToModel(CashTransaction transaction)
        {
            return new CashTransactionModel {
                Id = transaction.Id,
                PosId = transaction.Pos.Id,
                WorkplaceId = transaction.Pos.Workplace.Id,
                UserId = transaction.User.Id,
                BusinessDay = transaction.BusinessDay,
                Date = transaction.Date,
                Amount = transaction.Amount,
                Supplier = transaction.Provider,
                Description = transaction.Description
            };
        }
    }

    [SerializeAs("CashTransaction")]
    public class CashTransactionModel
    {
        public int Id { get; set; }
        public int PosId { get; set; }
        public int WorkplaceId { get; set; }
        public int UserId { get; set; }
        [SerializeAsDate]
        public DateTime BusinessDay { get; set; }
        [SerializeAsDateTime]
        public DateTime Date { get; set; }
        public Decimal Amount { get; set; }
        public string Supplier { get; set; }
        public string Description { get; set; }
    }
}
