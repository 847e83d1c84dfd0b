/*
 * Splits one ticket into two: a left ticket holding what stays pending and a right ticket holding
 * what is being closed. The shared state is the closingQuantities array, keyed by original line
 * id, which says how much of each line goes right; the left side gets the original quantity minus
 * that. Every Move edits those entries and then rebuilds both tickets from fresh clones of the
 * original, recomputing their totals through tax tables, so any Left or Right reference taken
 * before a move points at a discarded object. Moving menu headers also moves their menu items, and
 * Error validates the split on demand without ever blocking a move.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CALVILIO.POS.Common;
using System.IO;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Ordering;
using TaxTable = CALVILIO.POS.Common.Accounting.TaxTable;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using Math = System.Math;
using OrderingMath = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class TicketDivision
	{
		/// <summary>
		/// Only read here; both sides are cloned from it on every rebuild, and it supplies the full
		/// quantities and header names.
		/// </summary>
		private readonly TicketDTO original;
		private readonly MenuConfigurationDTO[] menuConfigurations;
		/// <summary>
		/// Mutated in place by every move and handed out as-is by ClosingQuantities and ToDTO, so
		/// callers see the live values.
		/// </summary>
		private readonly ClosingQuantityDTO[] closingQuantities;
		private TicketDTO left;
		private TicketDTO right;

		public TicketDivision(TicketDTO original, 
								MenuConfigurationDTO[] menuConfigurations, 
								ClosingQuantityDTO[] closingQuantities,
								int? leftCompanions, int? rightCompanions)
		{
			this.original = original;
			this.menuConfigurations = menuConfigurations;
			this.closingQuantities = closingQuantities;
			// Builds both sides from the closing quantities as passed in, so a split already in
			// progress can be restored.
			UpdateLeft(leftCompanions);
			UpdateRight(rightCompanions);
		}

		public TicketDivisionDTO ToDTO()
		{
			return new TicketDivisionDTO
			{
				OriginalTicketId = original.Id,
				Left = Left,
				Right = Right,
				ClosingQuantities = ClosingQuantities,
				Error = Error
			};
		}

		public TicketDTO Left
		{
			get { return left; }
		}

		public TicketDTO Right
		{
			get { return right; }
		}

		/// <summary>
		/// The first failing check wins: orphan items before group overflows, and the pending
		/// ticket before the closing one; an empty string means the split is valid.
		/// </summary>
		public string Error
		{
			get
			{
				string error;
				error = CheckOrphanLines(left, Localize.Text(Res.Msg.MSG_PENDING_TICKET));
				if (!string.IsNullOrEmpty(error))
					return error;

				error = CheckOrphanLines(right, Localize.Text(Res.Msg.MSG_CLOSING_TICKET));
				if (!string.IsNullOrEmpty(error))
					return error;

				error = CheckTooManyItems(left, Localize.Text(Res.Msg.MSG_PENDING_TICKET));
				if (!string.IsNullOrEmpty(error))
					return error;

				error = CheckTooManyItems(right, Localize.Text(Res.Msg.MSG_CLOSING_TICKET));
				if (!string.IsNullOrEmpty(error))
					return error;
				
				return string.Empty;
			}
		}

		public ClosingQuantityDTO[] ClosingQuantities
		{
			get
			{
				return closingQuantities;
			}
		}

		public void MoveOneToLeft(TicketLineDTO line)
		{
			// Moves one unit, or the whole remainder when less than one is left, keeping the
			// line's sign: a quantity of 3 moves 1, a quantity of -0.5 moves -0.5.
			int sign = line.Quantity < 0 ? -1 : 1;
			Move(line, Right, Left, sign * Math.Min(Math.Abs(line.Quantity), 1));
			// Lambdas are passed instead of tickets because each Move replaces Left and Right, and
			// the menu completion must always work on the current objects.
			CompleteMenuGroupsIfNeeded(line, () => Right, () => Left);
		}

		public void MoveOneToRight(TicketLineDTO line)
		{
			int sign = line.Quantity < 0 ? -1 : 1;
			Move(line, Left, Right, sign * Math.Min(Math.Abs(line.Quantity), 1));
			CompleteMenuGroupsIfNeeded(line, () => Left, () => Right);
		}

		/// <summary>
		/// After a menu header reaches the target, pulls its items over from the source until each
		/// group in the target holds header quantity times MaxItems, or until no suitable item
		/// remains.
		/// </summary>
		private void CompleteMenuGroupsIfNeeded(TicketLineDTO line, Func<TicketDTO> source, Func<TicketDTO> target)
		{
			if (line.Type != SoldProductType.MenuHeader)
				return;

			MenuConfigurationDTO config = menuConfigurations.Single(x => x.MenuSaleFormatId == line.Product.SaleFormatId);
			TicketLineDTO targetLine = target().Lines.Single(x => x.Id == line.Id);
			foreach (MenuGroupConfigurationDTO group in config.MenuGroups)
			{
				decimal pendingQuantity;
				bool itemFound = true;
				// itemFound stops the loop when no candidate exists, since the pending amount
				// would otherwise never drop.
				while (itemFound && (pendingQuantity = GetPendingQuantity(target().Lines, targetLine, group)) > 0)
				{
					decimal itemsInGroup = source().Lines.Where(x => x.Product.GroupName == group.GroupName).Sum(x => x.Quantity);
					// A candidate is accepted when it alone covers the pending amount or its group
					// on the source side does; the amount moved is capped by the item's quantity.
					// Example: pending 2, an item of 1 in a group summing 2 moves 1, and the next
					// pass finds 1 pending.
					TicketLineDTO itemInGroup = source().Lines.FirstOrDefault(x => x.OwnerId == line.Id && x.Product.GroupName == group.GroupName
						&& (x.Quantity >= pendingQuantity || itemsInGroup >= pendingQuantity));
					itemFound = itemInGroup != null;
					if (itemFound)
						Move(itemInGroup, source(), target(), Math.Min(pendingQuantity, itemInGroup.Quantity));
				}
			}
		}

		private decimal GetPendingQuantity(IEnumerable<TicketLineDTO> lines, TicketLineDTO menuHeader, MenuGroupConfigurationDTO group)
		{
			// Example: header quantity 2 and MaxItems 3 allow 6; with 4 items already in the
			// group, 2 are pending. Zero or negative results end the caller's loop.
			decimal pendingQuantity = menuHeader.Quantity * group.MaxItems;
			var itemsInGroup = lines.Where(x => x.OwnerId == menuHeader.Id && x.Product.GroupName == group.GroupName);
			return pendingQuantity - itemsInGroup.Sum(x => x.Quantity);
		}

		/// <summary>
		/// Si numberOfParts es por ejemplo 3, pues cada línea se multiplica por 1/3 y eso se mete en la derecha
		/// </summary>
		public void MoveOnePartToRight(TicketLineDTO line, int numberOfParts)
		{
			int sign = line.Quantity < 0 ? -1 : 1;
			decimal quantity = Math.Abs(line.Quantity);
			// Divides to three decimal places; the cap below keeps the divided value from
			// exceeding the line, which Move would reject.
			decimal partSize = OrderingMath.Div(quantity, numberOfParts, 3);
			partSize = partSize > quantity ? quantity : partSize;
			Move(line, Left, Right, sign * partSize);
		}

		public void DivideEvenly(int numberOfParts)
		{
			// Ids are captured first because each move replaces Left and its lines; every line is
			// looked up again by id, and a line may be gone, for example menu items pulled right
			// with their header, which is why null is skipped.
			var lineIds = new Queue<int>(Left.Lines.Select(x => x.Id));
			while (lineIds.Count > 0)
			{
				int lineId = lineIds.Dequeue();
				TicketLineDTO line = Left.Lines.SingleOrDefault(x => x.Id == lineId);
				if (line != null)
					MoveOnePartToRight(line, numberOfParts);
			}
		}

		public void Move(TicketLineDTO line, TicketDTO source, TicketDTO target, decimal quantity)
		{
			Check.Require(source.IsIn(Left, Right), "El ticket de origen debe ser uno de los tickets de la división");
			Check.Require(target.IsIn(Left, Right), "El ticket de origen debe ser uno de los tickets de la división");
			Check.Require(source.Lines.Any(x => x.Id == line.Id), "La línea debe pertecener al ticket de origen");
			// The amount must share the line's sign and cannot exceed its size, so a return line
			// only moves negative amounts.
			Check.Require(quantity * line.Quantity >= 0, "El signo de las cantidades debe ser el mismo");
			Check.Require(Math.Abs(quantity) <= Math.Abs(line.Quantity), "La cantidad a mover no puede ser superior a la cantidad de la línea");

			var closingQuantity = closingQuantities.Single(x => x.TicketLineId == line.Id);
			// Casting to object forces reference comparison: moving out of left increases the
			// right share, moving out of right decreases it. This runs before
			// MoveMenuItemsIfNeeded, which reads the updated value.
			closingQuantity.Quantity += (object)source == (object)left ? quantity : -quantity;
			MoveMenuItemsIfNeeded(source, line, closingQuantity);

			// Actualiza la cantidad de comensales de cada ticket (podía llegar a ser 0)
			UpdateLeft(left.TableCompanions);
			// Rebuilding both sides is what makes the new closing quantities visible; current
			// companion counts are passed so they carry over.
			UpdateRight(right.TableCompanions);
		}

		/// <summary>
		/// Menu items follow the header only when it is entirely on one side: once all of it is
		/// right, each item's right share becomes its full original quantity; once it leaves right
		/// entirely, each share becomes 0. Example: a header of 2 moved one unit at a time carries
		/// its items on the second move.
		/// </summary>
		private void MoveMenuItemsIfNeeded(TicketDTO source, TicketLineDTO line, ClosingQuantityDTO newClosingQuantity)
		{
			if (line.Type != SoldProductType.MenuHeader)
				return;

			decimal originalQuantity = original.Lines.Single(x => x.Id == line.Id).Quantity;
			bool isLastMove = (object)source == (object)right && newClosingQuantity.Quantity == 0;
			bool isFirstMove = (object)source == (object)left && newClosingQuantity.Quantity == originalQuantity;
			if (isFirstMove || isLastMove)
			{
				foreach (var item in original.Lines.Where(x => x.OwnerId == line.Id))
				{
					closingQuantities.Single(x => x.TicketLineId == item.Id).Quantity = (object)source == (object)left ? item.Quantity : 0;
				}
			}
		}

		private string CheckTooManyItems(TicketDTO ticket, string ticketName)
		{
			foreach (TicketLineDTO menu in ticket.Lines.Where(x => x.Type == SoldProductType.MenuHeader))
			{
				MenuGroupConfigurationDTO[] groups = menuConfigurations.Single(x => x.MenuSaleFormatId == menu.Product.SaleFormatId).MenuGroups;
				foreach (MenuGroupConfigurationDTO group in groups)
				{
					decimal quantityAllowed = group.MaxItems * menu.Quantity;
					decimal currentQuantity = ticket.Lines.Where(x => x.OwnerId == menu.Id && x.Product.GroupName == group.GroupName).Sum(x => x.Quantity);
					// Magnitudes are compared so negative menus are checked too. Example: header
					// quantity 2 with MaxItems 1 allows 2, and 3 items produce the message.
					if (Math.Abs(currentQuantity) > Math.Abs(quantityAllowed))
						return Localize.Text(Res.Msg.MSG_INVALID_MENU_GROUP_QUANTITY, ticketName, currentQuantity.ToString().TrimDecimals(),
							group.GroupName, menu.Product.SaleFormatName, quantityAllowed.ToString().TrimDecimals());
				}
			}

			return string.Empty;
		}

		private string CheckOrphanLines(TicketDTO ticket, string ticketName)
		{
			foreach (TicketLineDTO line in ticket.Lines.Where(x => x.Type == SoldProductType.MenuItem))
			{
				// An item is orphaned when its owning header is not in the same ticket; the header
				// name then has to come from the original ticket.
				if (!ticket.Lines.Any(x => x.Id == line.OwnerId))
				{
					string menuName = original.Lines.Single(x => x.Id == line.OwnerId).Product.SaleFormatName;
					return Localize.Text(Res.Msg.MSG_MENU_ITEM_MUST_HAVE_A_MENU_HEADER, ticketName, line.Product.SaleFormatName, menuName);
				}
			}
			
			return string.Empty;
		}

		private void UpdateLeft(int? tableCompanions)
		{
			left = Clone(original);
			left.TableCompanions = tableCompanions;
			// Example: original 3 with closing 1 gives 2 here and 1 on the right; lines that end
			// at zero are dropped by CreateLines.
			left.Lines = CreateLines((originalQty, closingQty) => originalQty - closingQty);
			UpdateTotals(left);
		}

		private void UpdateRight(int? tableCompanions)
		{
			right = Clone(original);
			right.Lines = new TicketLineDTO[0];
			right.TableCompanions = tableCompanions;
			// The right ticket never inherits the cash discount.
			right.CashDiscount = 0;

			// The ticket-level discount is kept only when it matches the customer's rate or is
			// zero; otherwise the percentage, rate and cash percentage are all zeroed.
			bool allowsSurcharge = right.Customer.DiscountRate == right.DiscountRate || right.DiscountRate == 0;
			right.DiscountPercentage = allowsSurcharge ? right.DiscountPercentage : 0;
			right.DiscountRate = allowsSurcharge ? right.DiscountRate : 0;
			right.DiscountPercentageInCash = allowsSurcharge ? right.DiscountPercentageInCash : 0;

			right.Lines = CreateLines((originalQty, closingQty) => closingQty);
			UpdateTotals(right);
		}

		private TicketLineDTO[] CreateLines(Func<decimal, decimal, decimal> calculateNewQuantityFromOriginalAndClosing)
		{
			// Each closing entry must match exactly one original line or Single throws; the output
			// follows the order of closingQuantities.
			return (from quantity in closingQuantities
					let originalLine = original.Lines.Single(x => x.Id == quantity.TicketLineId)
					select new { originalLine, quantity })
					.Select(a => new { a.originalLine, newQuantity = calculateNewQuantityFromOriginalAndClosing(a.originalLine.Quantity, a.quantity.Quantity) })
					.Select(a => CreateNewLine(a.originalLine, a.newQuantity))
					.Where(x => x.Quantity != 0)
					.ToArray();
		}

		/// <summary>
		/// Deep copy through an XML round trip using the runtime type, so a derived type stays
		/// derived; only members XmlSerializer handles are copied.
		/// </summary>
		private static T Clone<T>(T value)
		{
			using (var stream = new MemoryStream())
			{
				var serializer = new XmlSerializer(value.GetType());
				serializer.Serialize(stream, value);
				stream.Seek(0, SeekOrigin.Begin);
				return (T)serializer.Deserialize(stream);
			}
		}

		private void UpdateTotals(TicketDTO ticket)
		{
			TaxTable ticketTaxTable = CreateTicketTaxTable(ticket);
			TaxTable serviceChargeTaxTable = CreateServiceChargeTaxTable(ticketTaxTable, ticket);

			decimal serviceChargeAmount = GetServiceChargeAmount(ticketTaxTable, ticket);
			// When the charge has no tax id, CreateServiceChargeTaxTable returns an empty table,
			// so the untaxed amount is added to gross here instead.
			decimal chargeGrossAmount = ticket.AppliedServiceCharge.ChargeTax.Id == 0 ? serviceChargeAmount : 0;

			decimal svcGross = serviceChargeTaxTable.GetGrossAmount(0, 0, 0, 0) + chargeGrossAmount;
			decimal svcTax = serviceChargeTaxTable.GetTaxAmount(0);
			decimal svcSurcharge = serviceChargeTaxTable.GetSurchargeAmount(0);

			decimal grossAmount = ticketTaxTable.GetGrossAmount(0, 0, 0, 0) + svcGross;
			// Net amount is gross plus ticket and service charge taxes plus ticket and service charge surcharges.
			decimal netAmount = grossAmount + (ticketTaxTable.GetTaxAmount(0) + svcTax) + ticketTaxTable.GetSurchargeAmount(0) + svcSurcharge;

			ticket.GrossAmount = grossAmount;
			ticket.NetAmount = netAmount;
			ticket.DiscountPercentageInCash = ticketTaxTable.GetDiscountRateInCash();
			// The stored service charge includes its own tax and surcharge.
			ticket.ServiceChargeAmount = svcGross + svcTax + svcSurcharge;
		}

		private TaxTable CreateTicketTaxTable(TicketDTO ticket)
		{
			var taxTable = new TaxTable(ticket.VatIncluded, ticket.Customer.ApplySurcharge, 2);
			foreach (TicketLineDTO line in ticket.Lines)
			{
				taxTable.Accumulate(
					line.Product.VatId, line.Product.VatRate, line.Product.SurchargeRate, line.Product.Price, 
					line.Quantity, line.DiscountRate, line.CashDiscountRate);

				foreach (var salesItem in line.Addins)
				{
					// Add-ins are accumulated with the parent line's quantity and discounts.
					taxTable.Accumulate(salesItem.VatId, salesItem.VatRate, salesItem.SurchargeRate, salesItem.Price, 
						line.Quantity, line.DiscountRate, line.CashDiscountRate);
				}
			}

			// The ticket's cash discount amount is turned into a rate before both discounts are
			// applied.
			var discountRateInCash = taxTable.GetCashDiscountRateIfWereApplied(ticket.DiscountRate, ticket.CashDiscount);
			taxTable.ApplyDiscounts(ticket.DiscountRate, discountRateInCash);
			return taxTable;
		}

		private TaxTable CreateServiceChargeTaxTable(TaxTable ticketTaxTable, TicketDTO ticket)
		{
			AppliedServiceChargeDTO charge = ticket.AppliedServiceCharge;
			// Without a tax id or a percentage the charge adds nothing through this table.
			if (charge.ChargeTax.Id == 0 || charge.ChargePercentage == 0)
				return new TaxTable(false, false, 2);

			var taxTable = new TaxTable(false, ticket.Customer.ApplySurcharge, 2);
			var serviceChargeAmount = GetServiceChargeAmount(ticketTaxTable, ticket);

			// Percentages become rates, and the charge is entered as a single unit with no
			// discounts.
			taxTable.Accumulate(charge.ChargeTax.Id, charge.ChargeTax.VatPercentage / 100, charge.ChargeTax.SurchargePercentage / 100,
									serviceChargeAmount, 1, 0, 0);

			taxTable.ApplyDiscounts(0, 0);
			return taxTable;
		}

		private decimal GetServiceChargeAmount(TaxTable ticketTaxTable, TicketDTO ticket)
		{
			AppliedServiceChargeDTO charge = ticket.AppliedServiceCharge;
			// A second table, with discounts reapplied as zero, serves charges that ignore ticket
			// discounts.
			TaxTable ticketAmounts = CreateTicketTaxTable(ticket);
			ticketAmounts.ApplyDiscounts(0, 0);

			decimal amountNet = charge.IgnoreTicketDiscounts ? ticketAmounts.GetNetAmount(0, 0, 0, 0) : ticketTaxTable.GetNetAmount(0, 0, 0, 0);
			decimal amountGross = charge.IgnoreTicketDiscounts ? ticketAmounts.GetGrossAmount(0, 0, 0, 0) : ticketTaxTable.GetGrossAmount(0, 0, 0, 0);

			// Example: a base of 50 with a 10 percent charge gives 5; ApplyTo chooses net or gross
			// as the base.
			return (charge.ApplyTo == TicketType.VatNotIncluded ? amountNet : amountGross) * charge.ChargePercentage / 100;
		}

		private TicketLineDTO CreateNewLine(TicketLineDTO originalLine, decimal newQuantity)
		{
			var amounts = new LineAmountHelper();
			TicketLineDTO newLine = Clone(originalLine);

			// The cash discount is prorated per unit to two decimals and scaled to the new
			// quantity: 1.00 over 4 units is 0.25 per unit, so 2 units carry 0.50.
			decimal cashDiscountPerUnit = OrderingMath.Div(originalLine.CashDiscount, originalLine.Quantity, 2);
			newLine.Quantity = newQuantity;
			newLine.UnitPrice = newLine.Product.Price + newLine.Addins.Sum(x => x.Price);
			newLine.CashDiscount = OrderingMath.Mult(new[] { cashDiscountPerUnit, newLine.Quantity }, 2);
			newLine.DiscountPercentage = originalLine.DiscountPercentage;
			newLine.TotalAmount = amounts.GetTotalAmount(newLine.Quantity, newLine.UnitPrice, newLine.DiscountRate, newLine.CashDiscount,
				2);
			newLine.CashDiscountRate = amounts.GetCashDiscountRate(newLine.Quantity, newLine.UnitPrice, newLine.DiscountRate, newLine.CashDiscount,
				2);

			// The difference below is the total with the line's discount rate minus the total with
			// a zero rate, both still taking the cash discount.
			var totalAmountNoCashDiscount = amounts.GetTotalAmount(newLine.Quantity, newLine.UnitPrice, 0, newLine.CashDiscount, 
				2);
			newLine.DiscountPercentageInCash = newLine.TotalAmount - totalAmountNoCashDiscount;

			return newLine;
		}

		public void MoveOneTableCompanionToRight()
		{
			// These counts are edited on the current objects without rebuilding totals; a later
			// Move carries them forward. A count of 1 becomes null rather than 0, and null on the
			// receiving side becomes 1.
			if (Left.TableCompanions != null && Left.TableCompanions > 0)
			{
				Left.TableCompanions = Left.TableCompanions == 1 ? null : Left.TableCompanions - 1;
				Right.TableCompanions = Right.TableCompanions == null ? 1 : Right.TableCompanions + 1;
			}
		}

		public void MoveOneTableCompanionToLeft()
		{
			if (Right.TableCompanions != null)
			{
				Right.TableCompanions = Right.TableCompanions == 1 ? null : Right.TableCompanions - 1;
				Left.TableCompanions = Left.TableCompanions == null ? 1 : Left.TableCompanions + 1;
			}
		}
	}
}
