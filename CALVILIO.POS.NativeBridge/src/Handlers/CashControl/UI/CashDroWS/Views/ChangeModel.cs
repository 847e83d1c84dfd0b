/*
 * Holds the state behind the give-change dialog: the amount to return, the units of each
 * denomination the recycler holds, and the counts the user picks for each denomination.
 * GetChangeValues turns those counts into (amount, qty) pairs. CashDroWS.GiveChange passes these
 * pairs to the device refund when the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.Views;

public class ChangeModel
{
    /// <summary>
    /// Currency levels as reported by the device. They are only read, to show the available units
    /// per denomination.
    /// </summary>
    private readonly CurrencyLevel[] levels;

    public ChangeModel(CurrencyLevel[] levels, decimal amountToChange)
    {
        this.levels = levels;
        AmountToChange = amountToChange;
    }
    
    /// <summary>
    /// User-chosen unit counts per denomination. They start at 0 and are only summed and passed on,
    /// never checked against the drawer levels.
    /// </summary>
    public int ChangeQty200 { get; set; }
    public int ChangeQty100 { get; set; }
    public int ChangeQty50 { get; set; }
    public int ChangeQty20 { get; set; }
    public int ChangeQty10 { get; set; }
    public int ChangeQty5 { get; set; }
    public int ChangeQty2 { get; set; }
    public int ChangeQty1 { get; set; }
    public int ChangeQty050 { get; set; }
    public int ChangeQty020 { get; set; }
    public int ChangeQty010 { get; set; }
    public int ChangeQty005 { get; set; }
    public int ChangeQty002 { get; set; }
    public int ChangeQty001 { get; set; }
    
    /// <summary>
    /// Units currently available in the recycler for each denomination, taken from the device
    /// levels.
    /// </summary>
    public int ChangeDrawer001 => GetChange(0.01m);
    public int ChangeDrawer002 => GetChange(0.02m);
    public int ChangeDrawer005 => GetChange(0.05m);
    public int ChangeDrawer010 => GetChange(0.10m);
    public int ChangeDrawer020 => GetChange(0.20m);
    public int ChangeDrawer050 => GetChange(0.50m);
    public int ChangeDrawer1 => GetChange(1.00m);
    public int ChangeDrawer2 => GetChange(2.00m);
    public int ChangeDrawer5 => GetChange(5.00m);
    public int ChangeDrawer10 => GetChange(10.00m);
    public int ChangeDrawer20 => GetChange(20.00m);
    public int ChangeDrawer50 => GetChange(50.00m);
    public int ChangeDrawer100 => GetChange(100.00m);
    public int ChangeDrawer200 => GetChange(200.00m);

    /// <summary>
    /// Needs an exact decimal match on Denomination and yields 0 through GetValueOr when no level
    /// matches.
    /// </summary>
    private int GetChange(decimal value)
    {
        return levels.FirstOrDefault(x => x.Denomination == value)
            .ToMaybe().Convert(x => x.RecyclerLevel)
            .GetValueOr(0);
    }

    /// <summary>
    /// Example: ChangeQty5 = 2 and ChangeQty1 = 3 give 2*5 + 3*1 = 13. This lets the dialog compare
    /// the chosen total with AmountToChange.
    /// </summary>
    public decimal TotalChangeAmount => GetChangeValues().Sum(x => x.amount * x.qty);
    public decimal AmountToChange { get; private set; }

    /// <summary>
    /// Always returns all 14 denominations in ascending order, including those with a count of 0.
    /// </summary>
    public IEnumerable<(decimal amount, int qty)> GetChangeValues()
    {
        return new (decimal, int)[]
        {
            (0.01m, ChangeQty001),
            (0.02m, ChangeQty002),
            (0.05m, ChangeQty005),
            (0.10m, ChangeQty010),
            (0.20m, ChangeQty020),
            (0.50m, ChangeQty050),
            (1.00m, ChangeQty1),
            (2.00m, ChangeQty2),
            (5.00m, ChangeQty5),
            (10.00m, ChangeQty10),
            (20.00m, ChangeQty20),
            (50.00m, ChangeQty50),
            (100.00m, ChangeQty100),
            (200.00m, ChangeQty200)
        };
    }

    /// <summary>
    /// Zeroes only the chosen counts; AmountToChange and the drawer levels stay as they are.
    /// </summary>
    public void Reset()
    {
        ChangeQty200 = 0;
        ChangeQty100 = 0;
        ChangeQty50 = 0;
        ChangeQty20 = 0;
        ChangeQty10 = 0;
        ChangeQty5 = 0;
        ChangeQty2 = 0;
        ChangeQty1 = 0;
        ChangeQty050 = 0;
        ChangeQty020 = 0;
        ChangeQty010 = 0;
        ChangeQty005 = 0;
        ChangeQty002 = 0;
        ChangeQty001 = 0;
    }
}
