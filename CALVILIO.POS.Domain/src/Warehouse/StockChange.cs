/*
 * Models a stock movement document for a warehouse, built through the Variation, Transfer, Loss
 * and LossFrom factories. It holds product lines with signed quantities and optional lots.
 * Transfers carry TransferDetails with the source warehouse and drive a send and receive flow,
 * while other types hold the shared null details object. Receive reconciles the lines against what
 * actually arrived, either by rewriting the lines in place or by building a separate variation
 * that records the differences and points back here through FixedStockChange. The class also acts
 * as a movement origin and raises domain events when told it was updated or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class StockChange : Entity<StockChange>, IMovementOrigin
	{
		private readonly IList<StockChangeLine> lines;
		private Warehouse toWarehouse;
		private DateTime date;
		private TransferDetails transferDetails;

		/// <summary>
		/// Used by the factories through object initializers; it sets defaults that each factory
		/// then overwrites.
		/// </summary>
		protected StockChange()
		{
			Date = SystemTime.Today();
			Reason = "";
			lines = new List<StockChangeLine>();
			toWarehouse = null;
			TransferDetails = null;
		}

		public static StockChange Variation(Warehouse toWarehouse, DateTime date, string reason)
		{
			return new StockChange
			{
				date = date,
				toWarehouse = toWarehouse,
				Reason = reason,
				TransferDetails = TransferDetails.Null,
				Type = StockChangeType.Variation
			};
		}

		public static StockChange Transfer(Warehouse fromWarehouse, Warehouse toWarehouse, DateTime date, string reason)
		{
			return new StockChange
			{
				date = date,
				toWarehouse = toWarehouse,
				Reason = reason,
				TransferDetails = new TransferDetails(fromWarehouse, TransferState.Draft, null),
				Type = StockChangeType.Transfer
			};
		}

		public static StockChange Loss(Warehouse toWarehouse, DateTime date, string reason)
		{
			return new StockChange
			{
				date = date,
				toWarehouse = toWarehouse,
				Reason = reason,
				TransferDetails = TransferDetails.Null,
				Type = StockChangeType.Loss
			};
		}

		/// <summary>
		/// Builds a loss from sold ticket lines, turning each one into stock lines through the sale
		/// format that getFormat returns for its id.
		/// </summary>
		public static StockChange LossFrom(Func<int, SaleFormat> getFormat, TicketLine[] lines, Warehouse warehouse, string reason)
		{
			Check.Require(lines.Any(), "Al menos debe enviarse una línea de ticket");

			// Every line is checked before anything is built, so a single line with removed
			// ingredients rejects the whole batch. The message names every offending product.
			var linesWithRemovedIngredients = lines.Where(x => x.RemovedIngredients.Any()).ToArray();
			if (linesWithRemovedIngredients.Any())
			{
				var productNames = linesWithRemovedIngredients.Select(x => x.Product.ProductName).ToArray();

				throw new DomainException(Localize.Text(
					Res.Msg.MSG_CANNOT_CREATE_LOSS_WITH_REMOVED_INGREDIENTS, string.Join(", ", productNames)));
			}

			var loss = Loss(warehouse, SystemTime.Today(), reason.Trim());

			foreach (var ticketLine in lines)
			{
				var format = getFormat(ticketLine.Product.SaleFormatId);

				if (format == null)
				{
					throw new DomainException(
						Localize.Text(
							Res.Msg.MSG_CANNOT_CREATE_LOSS_OF_NOT_EXISTING_PRODUCT, ticketLine.Product.SaleFormatName));
				}

				// Menus cannot become a loss; this check covers the main line's format.
				if (format.Product.IsMenu)
				{
					throw new DomainException(
						Localize.Text(Res.Msg.MSG_CANNOT_CREATE_LOSS_FROM_MENU));
				}
					
				// The cost price is taken for the loss warehouse with no removed ingredients,
				// which the earlier check guarantees for every ticket line.
				var stockProduct = new StockedProduct(
					format.Product.Id, format.Product.Name, format.Product.GetCostPrice(loss.ToWarehouse.Id, new RemovedIngredient[]{}),
					format.Product.As<Product>().HasLotControl,
					format.Product.As<Product>().StockUnit,
					ticketLine.Product.Size,
					ticketLine.Product.Color);

				// A lot id of zero or less means no lot and becomes PurchasedLot.Null.
				PurchasedLot lot = ticketLine.Product.Lot.Id > 0 ? new PurchasedLot(ticketLine.Product.Lot.Id, ticketLine.Product.Lot.Number) : PurchasedLot.Null;
					
				// The format ratio converts sale quantity to stock quantity: 3 sold with a ratio
				// of 0.5 gives 1.5. A result of zero fails the non-zero rule in StockChangeLine.
				loss.AddLine(stockProduct, ticketLine.Quantity*format.Ratio, lot);
					
				// Each add-in becomes its own line, with no size or colour, scaled by the ticket
				// line's quantity and the add-in format's ratio.
				foreach (var addIn in ticketLine.Addins)
				{
					var formatAddIn = getFormat(addIn.SaleFormatId);

					if (formatAddIn == null)
					{
						throw new DomainException(
							Localize.Text(Res.Msg.MSG_CANNOT_CREATE_LOSS_OF_NOT_EXISTING_PRODUCT, addIn.SaleFormatName));
					}

					var stockProductAddIn = new StockedProduct(
						formatAddIn.Product.Id, formatAddIn.Product.Name, formatAddIn.Product.GetCostPrice(loss.ToWarehouse.Id, new RemovedIngredient[]{}),
						formatAddIn.Product.As<Product>().HasLotControl,
						formatAddIn.Product.As<Product>().StockUnit,
						Size.Null,
						Color.Null);

					PurchasedLot addInLot = ticketLine.Product.Lot.Id > 0 ? new PurchasedLot(ticketLine.Product.Lot.Id, ticketLine.Product.Lot.Number) : PurchasedLot.Null;

					loss.AddLine(stockProductAddIn, ticketLine.Quantity*formatAddIn.Ratio, addInLot);
				}
			}

			return loss;
		}

		public StockChangeType Type { get; set; }

		/// <summary>
		/// The field never holds TransferDetails.Null. The setter stores null in its place and the
		/// getter maps null back, so readers never get null.
		/// </summary>
		public TransferDetails TransferDetails
		{
			get
			{
				return transferDetails ?? TransferDetails.Null;
			}
			set
			{
				transferDetails = ReferenceEquals(value, TransferDetails.Null) ? null : value;
			}
		}

		public virtual DateTime Date {
			get { return date; }
			// Keeps only the date part and drops the time of day.
			set { date = value.Date; }
		}

		public virtual string Reason { get; set; }

		public virtual StockChange FixedStockChange { get; set; }

		public virtual IEnumerable<StockChangeLine> Lines {
			get {
				return lines;
			}
		}

		/// <summary>
		/// Suma de los precios al coste de cada línea multiplicado por cada cantidad.
		/// </summary>
		public virtual decimal TotalCostPrice
		{
			get {
				// Rounded to five decimal places after summing the lines' unrounded totals.
				return Common.Ordering.Math.Round(lines.Sum(x => x.TotalCostPrice), 5);
			}
		}

		public Warehouse ToWarehouse {
			// Reads as Warehouse.Null while unset, and the setter refuses both null and
			// Warehouse.Null.
			get { return toWarehouse ?? Warehouse.Null; }
			set {
				Check.Require(value != null && !ReferenceEquals(value, Warehouse.Null), "El almacén de destino tiene que ser distinto de null");
				toWarehouse = value;
			}
		}

		int IMovementOrigin.GetSourceId()
		{
			return Id;
		}

		public MovementType GetMovementType()
		{
			return MovementType.StockChange;
		}

		public void Updated()
		{
			DomainEvents.Raise(new StockChangeUpdatedEvent(this));
		}

		public void Deleted()
		{
			DomainEvents.Raise(new StockChangeDeletedEvent(this));
		}

		public virtual void AddLine(StockedProduct product, decimal stockDelta, PurchasedLot lot = null)
		{
			var line = new StockChangeLine(product, stockDelta, lot);
			lines.Add(line);
		}

		public virtual void ClearLines()
		{
			lines.Clear();
		}

		public virtual void Send()
		{
			TransferDetails.Send();
		}

		public virtual void UndoSend()
		{
			TransferDetails.UndoSend();
		}

		/// <summary>
		/// Requires every received entry to refer to an existing line. Lines with no entry are
		/// treated as not received at all.
		/// </summary>
		public virtual void Receive(
			DateTime date, 
			StockChangeReceivedQuantity[] receivedQuantities, 
			StockChangeFixMode fixMode, 
			out Maybe<StockChange> createdLoss)
		{
			var stockChangeLineIds = Lines.Select(x => x.Id).ToArray();
			Check.Require(
				receivedQuantities.Select(x => x.LineId).All(receivedLineId => receivedLineId.IsIn(stockChangeLineIds)),
				"Hay líneas recibidas que no existen en la variación stock");

			createdLoss = Maybe<StockChange>.Empty;

			// UpdateQuantities changes this document's own lines. Any other mode leaves the lines
			// as they are and returns the differences in createdLoss, which stays empty when
			// nothing differs.
			if (fixMode == StockChangeFixMode.UpdateQuantities)
			{
				UpdateFromReceivedLines(receivedQuantities);
			}
			else
			{
				createdLoss = CreateLossFromReceivedLines(date, receivedQuantities);
			}

			// Runs in both modes, after the lines or the loss have been prepared.
			TransferDetails.Receive(date);
		}

		private Maybe<StockChange> CreateLossFromReceivedLines(DateTime date, StockChangeReceivedQuantity[] receivedQuantities)
		{
			int[] receivedLineIds = receivedQuantities.Select(x => x.LineId).ToArray();
			int[] removedLineIds = lines.Where(x => receivedLineIds.Contains(x.Id) == false).Select(x => x.Id).ToArray();

			// ToDictionary throws if two lines share an Id.
			Dictionary<int, StockChangeLine> originalLines = lines.ToDictionary(x => x.Id, x => x);

			// The difference document comes from the Variation factory, for the same destination
			// warehouse, with a localized reason built from this document's reason.
			var loss = Variation(
				toWarehouse,
				date,
				Localize.Text(Res.Msg.MSG_STOCK_CHANGE_LOSS_FROM_RECEIVED_LINES, Reason));

			removedLineIds.Each(removedLineId =>
			{
				StockChangeLine originalLine = originalLines[removedLineId];
				// A line that did not arrive is reversed in full: an original quantity of 10
				// becomes -10.
				loss.AddLine(originalLine.Product, -originalLine.Quantity, originalLine.Lot);
			});

			receivedQuantities.Each(receivedLine =>
			{
				StockChangeLine originalLine = originalLines[receivedLine.LineId];
				// Lot-aware comparison is used when either side carries a lot.
				if (HasLots(originalLine, receivedLine))
				{
					AddLotLinesToLoss(loss, originalLine, receivedLine);
				}
				else
				{
					AddRegularLinesToLoss(loss, originalLine, receivedLine);
				}
			});

			if (loss.Lines.Any() == false)
			{
				return Maybe<StockChange>.Empty;
			}

			// Links the correction back to the document it fixes; this is only reached when the
			// correction has at least one line.
			loss.FixedStockChange = this;

			return loss;
		}

		private void AddLotLinesToLoss(StockChange loss, StockChangeLine originalLine, StockChangeReceivedQuantity receivedLine)
		{
			// A lot mismatch reverses the original lot entirely and adds the received amount under
			// the received lot. For example, 10 sent in lot A and 8 received in lot B gives -10 on
			// A and +8 on B.
			if (originalLine.Lot.Equals(receivedLine.Lot) == false)
			{
				loss.AddLine(originalLine.Product, -originalLine.Quantity, originalLine.Lot);
				loss.AddLine(originalLine.Product, receivedLine.QuantityInSaleUnit, receivedLine.Lot);
			}
			else if (receivedLine.QuantityInSaleUnit != originalLine.Quantity)
			{
				// The same lot with a different quantity records only the difference: 10 sent and
				// 8 received gives -2.
				loss.AddLine(originalLine.Product, receivedLine.QuantityInSaleUnit - originalLine.Quantity, receivedLine.Lot);
			}
		}

		private bool HasLots(StockChangeLine originalLine, StockChangeReceivedQuantity receivedLine)
		{
			return originalLine.Lot.LotId != 0 || receivedLine.Lot.LotId != 0;
		}

		private void AddRegularLinesToLoss(StockChange loss, StockChangeLine originalLine, StockChangeReceivedQuantity receivedLine)
		{
			if (receivedLine.QuantityInSaleUnit != originalLine.Quantity)
			{
				// Without lots, only the quantity difference matters, and an exact match adds
				// nothing.
				loss.AddLine(originalLine.Product, receivedLine.QuantityInSaleUnit - originalLine.Quantity);
			}
		}

		private void UpdateFromReceivedLines(StockChangeReceivedQuantity[] receivedQuantities)
		{
			int[] receivedLineIds = receivedQuantities.Select(x => x.LineId).ToArray();
			int[] linesIdsToRemove = lines.Where(x => receivedLineIds.Contains(x.Id) == false).Select(x => x.Id).ToArray();
				
			// ToArray takes a snapshot first, so the list is not modified while it is being
			// enumerated.
			lines.Where(x => x.Id.IsIn(linesIdsToRemove)).ToArray().Each(l => lines.Remove(l));
			lines.Each(l =>
			{
				// Single throws if a line id appears more than once among the received entries.
				StockChangeReceivedQuantity receivedLine = receivedQuantities.Single(x => x.LineId == l.Id);
				l.Quantity = receivedLine.QuantityInSaleUnit;
			});
		}

		public void UpdateCostPrices(ICostPriceProvider costPriceProvider)
		{
			// Transfers price their lines at the source warehouse, and every other type prices
			// them at the destination.
			Warehouse warehouse = Type == StockChangeType.Transfer ? TransferDetails.FromWarehouse : ToWarehouse;
			lines.Each(line => line.UpdateCostPrice(warehouse.Id, costPriceProvider));
		}

		public override string ToString()
		{
			return $"Variación de Stock/{Id}";
		}
	}
}
