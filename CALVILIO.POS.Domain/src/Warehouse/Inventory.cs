/*
 * Tracks a stock-taking for one warehouse as it moves from Draft to Confirmed. While the inventory
 * is in Draft, callers replace or edit its counts. Confirm turns those counts into InventoryLines
 * that compare counted stock with the stock the movement DAO reports for the inventory's date.
 * UnConfirm drops the lines and returns the inventory to Draft. Each transition raises a domain
 * event so that other handlers can react to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class Inventory : Entity<Inventory>, IMovementOrigin
    {
        /// <summary>
        /// Stays empty until Confirm fills it, and UnConfirm empties it again.
        /// </summary>
        readonly IList<InventoryLine> lines;
        Warehouse warehouse;
        /// <summary>
        /// Holds the raw counts, which are the only input Confirm uses to build lines.
        /// </summary>
        readonly IList<InventoryCount> counts;
        InventoryState state;

        /// <summary>
        /// Starts in Draft with today's date, no counts, no lines and no warehouse, so the
        /// Warehouse getter returns Warehouse.Null.
        /// </summary>
        public Inventory()
        {
            Date = SystemTime.Today();
            Reason = "";
            lines = new List<InventoryLine>();
            warehouse = null;
            counts = new List<InventoryCount>();
            state = InventoryState.Draft;
        }

        public Inventory(Warehouse warehouse, DateTime date, string reason) : this()
        {
            Warehouse = warehouse;
            Date = date;
            Reason = reason;
        }

        public IEnumerable<InventoryLine> Lines { get { return lines.AsEnumerable(); } }

        public virtual DateTime Date { get; set; }

        public virtual string Reason { get; set; }

        public virtual IEnumerable<InventoryCount> Counts { get { return counts.AsEnumerable(); } }

        public InventoryState State { get { return state; } }

        /// <summary>
        /// Adds up each line's cost times its stock difference and rounds the sum to 5 decimals. A
        /// shortage therefore gives a negative total.
        /// </summary>
        public virtual decimal TotalCostPrice
        {
            get {
                return CALVILIO.POS.Common.Ordering.Math.Round(lines.Sum(x => x.TotalCostPrice), 5);
            }
        }

        public Warehouse Warehouse
        {
            // Gives back the null-object warehouse instead of null while none is set. The setter
            // rejects null, so the field can only become non-null.
            get { return warehouse ?? Warehouse.Null; }
            set
            {
                Check.Require(value != null, "El almacén no puede ser null");
                warehouse = value;
            }
        }

        int IMovementOrigin.GetSourceId() { return Id; }

        public MovementType GetMovementType() { return MovementType.Inventory; }

        /// <summary>
        /// Rebuilds every line from scratch and marks the inventory Confirmed. The optional
        /// callback runs after the state changes but before InventoryConfirmedEvent is raised.
        /// </summary>
        public void Confirm(IMovementDAO dao, ICostPriceProvider costPriceProvider,
            ISystemOfMeasurementRepository somRepository, Action afterLinesAdded = null)
        {
            if (state == InventoryState.Confirmed) { throw new DomainException(Localize.Text(Res.Msg.MSG_CONFIRMED_INVENTORY)); }
            // Clears lines left over from an earlier confirmation, so they can't be duplicated.
            lines.Clear();
            // Runs while the state is not yet Confirmed, so a Draft inventory gets its cost prices
            // from the cost price provider.
            BuildLines(dao, costPriceProvider, somRepository).Each(lines.Add);
            state = InventoryState.Confirmed;

            if (afterLinesAdded is not null) { afterLinesAdded(); }

            DomainEvents.Raise(new InventoryConfirmedEvent(this));
        }

        InventoryLine[] BuildLines(IMovementDAO dao, ICostPriceProvider costPriceProvider, ISystemOfMeasurementRepository somRepository)
        {
            return GetLinesPreview(dao, costPriceProvider, somRepository, this.Counts, this.Warehouse.Id, this.Date, this.State);
        }

        /// <summary>
        /// Static, so a UI can preview the lines without changing an inventory. Count lines are
        /// grouped by product and then by size and color. Each group becomes one line whose
        /// expected stock comes from the DAO and whose actual stock is the sum of the counted
        /// quantities.
        /// </summary>
        public static InventoryLine[] GetLinesPreview(IMovementDAO dao,
            ICostPriceProvider costPriceProvider, ISystemOfMeasurementRepository somRepository, 
            IEnumerable<InventoryCount> inventoryCounts, int warehouseId, DateTime date, InventoryState state)
        {
            // Looks up the base unit of a unit id's measurement system through the repository.
            var baseUnits = new AutoDictionary<int, UnitOfMeasurement>(id => somRepository.GetSystemByUnit(id).BaseUnit);
            var countLinesGroupedByProduct = inventoryCounts.SelectMany(i => i.Lines).GroupBy(x => x.Product.Id).ToArray();
            // Requests stock only for products that appear in some count.
            var stocks = dao.GetStocksInSaleUnitFor(warehouseId, date, countLinesGroupedByProduct.Select(x => x.Key).ToArray());

            return countLinesGroupedByProduct.SelectMany(lines =>
            {
                var product = lines.First().Product;
                // Uses a counted unit that is already the base unit if one exists. Otherwise it
                // falls back to the base unit of the first line's unit system.
                var baseUnit = lines.Select(x => x.Product.Unit).FirstOrDefault(x => x.IsBase) ?? baseUnits[product.Unit.Id];

                return lines
                    .GroupBy(l => new { l.Product.Size, l.Product.Color })
                    .Select(g =>
                    {
                        var (size, color) = (g.Key.Size, g.Key.Color);

                        // A Draft inventory takes the warehouse's precomputed cost. Any other
                        // state takes the product's own cost price.
                        var p = new StockedProduct(product.Id, product.Name,
                            state == InventoryState.Draft
                                ? costPriceProvider.GetPrecomputedCostPriceByProductId(warehouseId, product.Id)
                                : product.CostPrice,
                            product.HasLotControl,
                            baseUnit, size, color);

                        // For example, counts of 2 and 3 boxes with a factor of 12 give an actual
                        // stock of 60.
                        return new InventoryLine(p, stocks[product.Id].Get(size.Id, color.Id), g.Sum(x => x.ActualStockInSaleUnit));
                    })
                    .ToArray();
            }).ToArray();
        }

        /// <summary>
        /// Throws DomainException for a Draft inventory. Any other state that isn't Confirmed fails
        /// Check.Require.
        /// </summary>
        public void UnConfirm()
        {
            if (state == InventoryState.Draft) { throw new DomainException(Localize.Text(Res.Msg.MSG_DRAFT_INVENTORY)); }
            Check.Require(state == InventoryState.Confirmed, "Sólo se puede deshacer un inventario confirmado.");
            state = InventoryState.Draft;
            lines.Clear();
            DomainEvents.Raise(new InventoryConfirmedUndoneEvent(this));
        }

        public void Deleted() { DomainEvents.Raise(new InventoryDeletedEvent(this)); }

        /// <summary>
        /// Replaces every existing count and does not merge with them. It is refused once the
        /// inventory is confirmed.
        /// </summary>
        public virtual void AddCounts(IEnumerable<InventoryCount> counts)
        {
            if (state == InventoryState.Confirmed) { throw new DomainException(Localize.Text(Res.Msg.MSG_CONFIRMED_INVENTORY)); }
            this.counts.Clear();
            counts.Each(this.counts.Add);
        }

        public void UpdateCount(int countId, string name, InventoryCountLine[] lines)
        {
            if (state == InventoryState.Confirmed) { throw new DomainException(Localize.Text(Res.Msg.MSG_CONFIRMED_INVENTORY)); }

            // SingleOrDefault also throws if more than one count has this id.
            var c = counts.SingleOrDefault(x => x.Id == countId);
            if (c is null) { throw new DomainException(Localize.Text(Res.Msg.MSG_INVENTORY_COUNT_NOT_FOUND)); }
            c.Name = name;
            c.SetLines(lines);
        }

        public override string ToString()
        {
            return string.Format("Inventario/{0}", Id);
        }

    }
}
