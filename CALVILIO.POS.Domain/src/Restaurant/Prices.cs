/*
 * Holds three optional, non-negative sale prices, one each for the main, add-in and menu-item
 * roles, read through an indexer keyed by role. The prices are fixed at construction, and two
 * instances are equal when all three prices match and the types are exactly the same.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
  public class Prices
  {
    private readonly decimal? addin;
    private readonly decimal? main;
    private readonly decimal? menuItem;

    /// <summary>
    /// All three prices stay null here, so IsEmpty is true.
    /// </summary>
    protected Prices()
    {
    }

    /// <summary>
    /// The menu-item price defaults to 0m, not null. For example, new Prices(main: 3m) gives main
    /// 3, add-in null and menu item 0.
    /// </summary>
    public Prices(decimal? main = null, decimal? addin = null, decimal? menuItem = 0m)
    {
      Check.Require(main == null || main >= 0, "El precio como principal no puede ser negativo");
      Check.Require(addin == null || addin >= 0, "El precio como añadido no puede ser negativo");
      Check.Require(menuItem == null || menuItem >= 0, "El precio como complemento de menú no puede ser negativo");
      this.main = main;
      this.addin = addin;
      this.menuItem = menuItem;
    }

    public virtual decimal? this[SaleFormatRole saleFormatRole]
    {
      get
      {
        switch (saleFormatRole)
        {
          case SaleFormatRole.Main:
            return main;
          case SaleFormatRole.Addin:
            return addin;
          case SaleFormatRole.MenuItem:
            return menuItem;
          default:
            // Any role beyond the three listed throws.
            throw new ArgumentException("SaleFormatRole desconocido");
        }
      }
    }

    public bool IsEmpty
    {
      get { return !main.HasValue && !addin.HasValue && !menuItem.HasValue; }
    }

    protected bool Equals(Prices other)
    {
      return main == other.main && addin == other.addin && menuItem == other.menuItem;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // The exact type must match, so a subclass instance never equals a base Prices.
      if (obj.GetType() != GetType()) return false;
      return Equals((Prices)obj);
    }

    public override int GetHashCode()
    {
      // A null price hashes to 0, and each step multiplies by 397 before XOR with the next price.
      return (((main.GetHashCode()*397) ^ addin.GetHashCode())*397) ^ menuItem.GetHashCode();
    }
  }
}
