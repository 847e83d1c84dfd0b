/*
 * Models a menu as a product made of named MenuGroup entries. The product traits it inherits are
 * pinned to fixed values, and writes to those properties are ignored. Average cost is zero, stock
 * control is on, printing always happens, and it is never sold by weight or by size and colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Catalogue;

public class Menu : ProductBase
{
    private readonly IList<MenuGroup> groups;

    public Menu()
    {
        groups = new List<MenuGroup>();
    }

    public Menu(string name) : base(name)
    {
        groups = new List<MenuGroup>();
    }

    public override bool IsMenu => true;

    public virtual IEnumerable<MenuGroup> Groups => groups;

    /// <summary>
    /// Single throws when no group, or more than one, has the given name, so group names must be
    /// unique within a menu.
    /// </summary>
    public virtual MenuGroup this[string menuGroupName] => groups.Single(x => x.Name == menuGroupName);

    public virtual string Tag { get; set; }

    /// <summary>
    /// Replaces the whole group list and keeps the given order; the old entries are cleared first.
    /// </summary>
    public virtual void SetGroups(IEnumerable<MenuGroup> groups)
    {
        this.groups.Clear();

        foreach (MenuGroup c in groups)
            this.groups.Add(c);
    }

    public override decimal AvgCostPrice => decimal.Zero;

    public override bool IsSoldByWeight
    {
        get => false;
        set { }
    }

    public override Vat PurchaseVat
    {
        get => Vat.Null;
        set { }
    }

    public override UnitOfMeasurement PurchaseUnit
    {
        get => null;
        set { }
    }

    public override ProductOrigin Origin
    {
        get => ProductOrigin.RecipeManual;
        set { }
    }

    public override StockControlMode StockControlMode
    {
        get => StockControlMode.Yes;
        set { }
    }

    public override ProductPrintMode PrintMode
    {
        get => ProductPrintMode.Always;
        set { }
    }

    public override PreparationOptions PreparationOptions
    {
        get => PreparationOptions.Null;
        set { }
    }

    public override bool AskForPreparationNotes
    {
        get => false;
        set { }
    }

    public override bool IsSoldBySizeAndColor => false;

    /// <summary>
    /// Only the barcodes in the settings are applied; the rest of the settings has no effect on a
    /// menu.
    /// </summary>
    public override void SetStorageAndBarcodeSettings(StorageAndBarcodeSettings settings)
    {
        SetBarcodes(settings.Barcodes);
    }

    public override string ToString()
    {
        return $"Menu/{Id}: {Name}";
    }
}
