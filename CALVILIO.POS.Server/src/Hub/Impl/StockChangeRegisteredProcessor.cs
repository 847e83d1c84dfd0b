/*
 * Stores an uploaded completed stock change and then updates its cost prices. The header row is
 * inserted first because its new id is written onto every line row before the lines are inserted.
 * If the upload has no HasLotControl column on its lines, that column is filled from the product
 * repository. Once both inserts are done, the stored stock change is loaded through the
 * repository, its cost prices are updated by the cost price provider, and the updated entity is
 * carried by the raised event.
 */
using System;
using System.Data;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class StockChangeRegisteredProcessor : UploadMessageProcessor
	{
		private readonly IStockChangeRepository repository;
		private readonly ICostPriceProvider costPriceProvider;
		private readonly IProductRepository productRepository;

		public StockChangeRegisteredProcessor(IDBTranslator dbTranslator, IStockChangeRepository repository, ICostPriceProvider costPriceProvider, IProductRepository productRepository)
			: base(dbTranslator)
		{
			this.repository = repository;
			this.costPriceProvider = costPriceProvider;
			this.productRepository = productRepository;
		}

		public override bool CanProcess(string type)
		{
			return type == "StockChange_Completed";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			// The new header id is needed by the line insert, so this step must come first.
			int stockChangeId = InsertStockChange(dbWriter, data);
			InsertStockChangeLines(dbWriter, data, stockChangeId);
			// The stock change is loaded only after both inserts, so the entity includes the lines
			// just written.
			var stockChange = repository.GetForModification(stockChangeId);
			UpdateCostPrices(stockChange);
			DomainEvents.Raise(new HubStockChangeRegisteredEvent(stockChange));
		}

		private void UpdateCostPrices(Domain.Warehouse.StockChange stockChange)
		{
			stockChange.UpdateCostPrices(costPriceProvider);
		}

		private static int InsertStockChange(IDBWriter dbWriter, DataSet dataSet)
		{
			DataTable table = dataSet.Tables["StockChange"];
			// Only the first StockChange row is inserted; any further rows in the table are
			// ignored.
			return new SqlOperations(table, false).InsertAndGetId<int>(dbWriter, table.Rows[0]);
		}

		private void InsertStockChangeLines(IDBWriter dbWriter, DataSet dataSet, int stockChangeId)
		{
			// The column has to exist before any line is inserted, so this runs ahead of the
			// inserts.
			EnsureHasLotControlColumn(dataSet);
			DataTable table = dataSet.Tables["StockChangeLine"];
			// Whatever StockChangeId the upload carried is overwritten with the header id
			// generated on this server.
			table.GetRows().Each(x => x["StockChangeId"] = stockChangeId);
			SqlOperations operations = new SqlOperations(table, false);
			table.GetRows().Each(row => operations.Insert(dbWriter, row));
		}

		private void EnsureHasLotControlColumn(DataSet dataSet)
		{
			// When the upload already has the column, the values it sent are kept unchanged.
			if (dataSet.ExistsColumn("StockChangeLine", "HasLotControl")) {
				return;
			}

			dataSet.AddNotNullColumn<bool>("StockChangeLine", "HasLotControl", false);
			foreach (var row in dataSet.GetRows("StockChangeLine")) {
				var productId = row.GetInt("ProductId");
				// A product id with no matching product gives false. For example, a line with
				// ProductId 42 where product 42 is not found is stored with HasLotControl = false.
				var hasLotControl = productRepository.FindProductById(productId).ToMaybe().Convert(x => x.HasLotControl).GetValueOr(false);
				row["HasLotControl"] = hasLotControl;
			}
		}
	}
}
