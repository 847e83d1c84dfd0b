/*
 * Builds the data a kitchen printout needs for one ticket and one preparation order.
 * PreparationPrintData checks its lines and wraps each in a PreparationItemPrintData, which turns
 * the line's product, addins, removed ingredients, notes and seat into printable text. When
 * consolidation is on, items whose printed text matches are merged by adding their quantities.
 * Header values come from the ticket and the print template. Product and ingredient texts come
 * from the supplied print details when one matches, otherwise from the sold product itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Factories.Impl;
using CALVILIO.POS.Domain.Kitchen.Printers;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Kitchen.Displays
{
	public class PreparationItemPrintData
	{
		private readonly TicketLine line;
		private readonly string menuTag;
		private readonly IEnumerable<SaleFormatPrintDetail> printDetails;

		public PreparationItemPrintData(TicketLine line, IEnumerable<SaleFormatPrintDetail> printDetails, string menuTag)
		{
			this.line = line;
			this.menuTag = menuTag;
			this.printDetails = printDetails;
			// Copied from the line so TryJoinWith can grow it without touching the ticket line.
			Quantity = line.Quantity;
		}

		/// <summary>
		/// A count other than one is appended as a multiplier, so three of the same addin print as
		/// "text (x3)".
		/// </summary>
		private string GetPreparationText(SoldProduct product, int count = 1)
		{
			var preparationText = printDetails
				.GetById(product.SaleFormatId, product.Size.Id, product.Color.Id)
				.Convert(FormatSaleFormatPrintDetail)
				.GetValueOr(FormatSaleFormatName(product));

			if (count != 1)
			{
				return $"{preparationText} (x{count})";
			}

			return preparationText;
		}

		private string FormatSaleFormatPrintDetail(SaleFormatPrintDetail saleFormat)
		{
			var name = saleFormat.PreparationText;
			var size = saleFormat.SizeName;
			var color = saleFormat.ColorName;

			// Size and colour are added only when both are present: name "Cola" with size "L" and
			// colour "Red" gives "Cola L/Red", while a missing colour leaves just "Cola".
			return (!string.IsNullOrEmpty(size) && !string.IsNullOrEmpty(color))
				? $"{name} {size}/{color}"
				: name;
		}

		private string FormatSaleFormatName(SoldProduct product)
		{
			var name = product.SaleFormatName;
			var size = product.Size.Name;
			var color = product.Color.Name;

			return (!string.IsNullOrEmpty(size) && !string.IsNullOrEmpty(color))
				? $"{name} {size}/{color}"
				: name;
		}

		private string FormatIngredient(RemovedIngredient ingredient)
		{
			// Removed ingredients are looked up with size and colour ids of zero, and their text
			// carries no size or colour.
			return printDetails
				.GetById(ingredient.SaleFormatId, 0, 0)
				.Convert(x => x.PreparationText)
				.GetValueOr(ingredient.SaleFormatName);
		}

		public string Product
		{
			get
			{
				return (line.Type == SoldProductType.MenuHeader && !string.IsNullOrEmpty(menuTag))
					? GetPreparationText(line.Product) + " (" + menuTag + ")"
					: GetPreparationText(line.Product);
			}
		}

		public string[] Addins
		{
			get
			{
				// Groups addins by sale format and orders the groups by where each format first
				// appears, so addins [A, B, A] print as "A (x2)" then "B". Each group's text uses
				// the size and colour of its first addin.
				var quantities = line.Addins.GroupBy(x => x.SaleFormatId)
					.OrderBy(gr => line.Addins.IndexOf(line.Addins.First(l => l.SaleFormatId == gr.Key)))
					.Select(x => GetPreparationText(x.First(), x.Count()));

				return quantities.ToArray();
			}
		}

		public string[] Notes
		{
			get
			{
				var notes = new List<string>();

				// Removed ingredients come first, then each non-empty note line. Splitting on both
				// CR and LF and dropping empty parts turns "a", CR, LF, "b" into the two notes "a"
				// and "b".
				notes.AddRange(line.RemovedIngredients.Select(x => Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_WITHOUT_INGREDIENT, FormatIngredient(x))));
				notes.AddRange(line.Notes.Split('\n', '\r').Where(x => !string.IsNullOrEmpty(x)).ToList());

				if (line.SeatNumber.HasValue)
				{
					notes.Add($"-> {line.SeatNumber}");
				}

				return notes.ToArray();
			}
		}

		public decimal Quantity { get; private set; }

		public bool HasAddins
		{
			get { return line.Addins.Any(); }
		}

		public bool HasNotes
		{
			get { return Notes.Length > 0; }
		}

		public bool TryJoinWith(PreparationItemPrintData other)
		{
			// Items join only when the product text, the addin texts in order, the notes in order
			// and the menu tag all match. On success this item absorbs the other's quantity, and
			// the other item is left unchanged.
			if (Product != other.Product)
			{
				return false;
			}

			if (!Addins.SequenceEqual(other.Addins))
			{
				return false;
			}

			if (!Notes.SequenceEqual(other.Notes))
			{
				return false;
			}

			if (this.menuTag != other.menuTag)
			{
				return false;
			}

			Quantity += other.Quantity;

			return true;
		}
	}


	public class PreparationPrintData
	{
		private readonly Ticket ticket;
		private readonly PreparationOrder preparationOrder;
		private readonly KitchenPrintTemplate template;
		private readonly List<PreparationItemPrintData> items;

		public PreparationPrintData(Ticket ticket, TicketLine[] lines, KitchenPrintTemplate template,
			IEnumerable<SaleFormatPrintDetail> printDetails, Func<TicketLine, string> getMenuTag, bool consolidateLines)
		{
			DBC.Check.Require(ticket != null, "Ticket != null");
			DBC.Check.Require(lines.Any(), "Debe existir al menos una línea");
			DBC.Check.Require(lines.All(ticket.Lines.Contains), "Las líneas debe pertenecer al ticket");
			// All lines must share one preparation order, which lets the first line's order stand
			// for the whole printout.
			DBC.Check.Require(lines.GroupBy(x => x.PreparationOrder).Count() == 1, "Todas las líneas deben ser del mismo orden de preparación");
			DBC.Check.Require(lines.All(x => x.PreparationStatus.CanBePrinted()), "Todas las líneas deben poderse imprimir");
			DBC.Check.Require(template != null, "La plantilla de impresión no puede ser nula");
			DBC.Check.Require(printDetails != null, "Los detalles de impresión no pueden ser nulos");
			DBC.Check.Require(getMenuTag != null, "El delegado para obtener la etiqueta del menú no puede ser nulo");

			this.ticket = ticket;
			this.template = template;
			this.preparationOrder = lines.First().PreparationOrder;

			items = lines
				.Select(l => new PreparationItemPrintData(l, printDetails, getMenuTag(l)))
				.ToList()
				.Aggregate(new List<PreparationItemPrintData>(), (current, next) =>
				{
					// With consolidation, Any stops at the first existing item that accepts the
					// join, so quantities 2 and 1 of an identical line end as one item of quantity
					// 3. A line that matches no existing item is added as a new one.
					if (!consolidateLines)
					{
						current.Add(next);
					}
					else if (!current.Any(x => x.TryJoinWith(next)))
					{
						current.Add(next);
					}
					return current;
				});
		}

		public Guid TicketGlobalId { get { return ticket.GlobalId; } }

		public bool ShowOrderId
		{
			get { return template.ShowOrderId; }
		}

		public KitchenTemplateWidth TemplateWidth
		{
			get { return template.Width; }
		}

		public string LanguageCode
		{
			get { return template.LanguageCode; }
		}

		/// <summary>
		/// Read at each access, so it gives the time of reading, not the time this object was
		/// built.
		/// </summary>
		public DateTime Date
		{
			get { return SystemTime.NowTruncToSeconds(); }
		}

		public string OrderId
		{
			get { return ($"{ticket.PreparationNumber}") ?? ""; }
		}

		public string Location
		{
			get { return KitchenCommandFactory.FormatLocation(ticket); }
		}

		public string PreparationOrder
		{
			get { return preparationOrder.Name; }
		}

		public bool UseLargeFont
		{
			get { return template.FontSize == KitchenTemplateFontSize.Large; }
		}

		public PreparationItemPrintData[] Items
		{
			get { return items.ToArray(); }
		}
	}
}
