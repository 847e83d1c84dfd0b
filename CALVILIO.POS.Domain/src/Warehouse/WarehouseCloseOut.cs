/*
 * Groups the product cost lines of one warehouse close-out on a given date and totals their cost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class WarehouseCloseOut : Entity<WarehouseCloseOut>
	{
		private readonly DateTime date;
		private readonly Warehouse warehouse;
		private readonly IList<WarehouseCloseOutLine> lines;

		/// <summary>
		/// The parameterless form uses DateTime.MinValue and Warehouse.Null instead of null.
		/// </summary>
		public WarehouseCloseOut()
		{
			this.date = DateTime.MinValue;
			this.warehouse = Warehouse.Null;
			this.lines = new List<WarehouseCloseOutLine>();
		}

		public WarehouseCloseOut(DateTime date, Warehouse warehouse)
		{
			this.date = date;
			this.warehouse = warehouse;
			this.lines = new List<WarehouseCloseOutLine>();
		}

		/// <summary>
		/// Replaces rather than appends: existing lines are cleared first, so a second call keeps
		/// only the new batch.
		/// </summary>
		public virtual void Add(IEnumerable<WarehouseCloseOutLine> newLines)
		{
			lines.Clear();
			newLines.Each(lines.Add);
		}

		public DateTime Date
		{
			get { return date; }
		}

		public Warehouse Warehouse
		{
			get { return warehouse; }
		}

		public IEnumerable<WarehouseCloseOutLine> Lines { get { return lines.AsEnumerable(); } }

		public decimal TotalCostPrice
		{
			get
			{
				// Sums cost times quantity over all lines, e.g. 2.5×4 plus 1×(−2) gives 8; no
				// lines give 0.
				return Lines.Sum(x => x.CostPrice * x.QuantityInSaleUnit);
			}
		}

		public override string ToString()
		{
			return string.Format("Cierre Almacén/{0}: {1:yy-MM-dd}", Id, date);
		}
	}
}
