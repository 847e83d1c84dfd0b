using System;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
  /// <summary>
  /// Stored prices for one format in one price list, together with the reference cost, the specific
  /// VAT id and the time of the last change, truncated to seconds.
  /// </summary>
  public class SaleFormatPrice : IEquatable<SaleFormatPrice>
  {
    private decimal? main;
    private decimal? addin;
    private decimal? menuItem;

    protected SaleFormatPrice()
    {
    }

    public SaleFormatPrice(decimal referenceSaleFormatCostPrice, Prices prices, int? specificVatId)
    {
      Check.Require(prices != null, "Los precios no pueden ser nulos");
      this.main = prices[SaleFormatRole.Main];
      this.addin = prices[SaleFormatRole.Addin];
      this.menuItem = prices[SaleFormatRole.MenuItem];
      Check.Require(main == null || main >= 0, "El precio como principal no puede ser negativo");
      Check.Require(addin == null || addin >= 0, "El precio como añadido no puede ser negativo");
      Check.Require(menuItem == null || menuItem >= 0, "El precio como complemento de menú no puede ser negativo");
      ReferenceCostPrice = referenceSaleFormatCostPrice;
      SpecificVatId = specificVatId;
      // UpdatedAt takes part in Equals and GetHashCode.
      UpdatedAt = SystemTime.NowTruncToSeconds();
    }

    /// <summary>
    /// A pesar del nombre, esto es en realidad el precio de coste al que se fabrica/adquiere/compra el producto
    /// indicado, habitualmente en la última inspección, y que ha sido validado por el usuario
    /// al mostrar el diálogo de confirmación. Si los precios de venta no varían, se puede actualizar sin validación
    /// del usuario. Eso implica que a veces este precio no refleja con exactitud el último coste de compra.
    /// </summary>
    public decimal ReferenceCostPrice { get; private set; }

    public DateTime UpdatedAt { get; private set; }

    /// <summary>
    /// El IVA específico que se aplica a este formato o null si no hay un IVA específico. De este modo es 
    /// posible aplicar IVAs específicos para el mismo producto en distintas tarifas.
    /// </summary>
    public int? SpecificVatId { get; internal set; }

    public decimal? this[SaleFormatRole saleFormatRole]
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
            throw new ArgumentOutOfRangeException("saleFormatRole", saleFormatRole, null);
        }
      }
    }

    /// <summary>
    /// Actualiza los datos de precios
    /// </summary>
    /// <param name="newReferenceCostPrice">El nuevo coste del producto, validado por el usuario</param>
    /// <param name="newPrices">Los nuevos precios</param>
    public void Update(decimal newReferenceCostPrice, Prices newPrices, ReferenceCostPriceUpdateMode updateCostPriceMode)
    {
      // If prices and cost are both unchanged, nothing changes, not even UpdatedAt.
      if (PricesAreEqual(newPrices) && newReferenceCostPrice == ReferenceCostPrice)
        return;

      // This must be computed before the fields are overwritten below, or it would always be
      // false.
      var pricesChanged = !PricesAreEqual(newPrices);

      main = newPrices[SaleFormatRole.Main];
      addin = newPrices[SaleFormatRole.Addin];
      menuItem = newPrices[SaleFormatRole.MenuItem];
      // With OnPriceChanged, a new cost is kept only if prices changed. Example: prices stay the
      // same and cost goes from 4 to 5, so cost stays 4 while UpdatedAt still moves.
      if (pricesChanged || updateCostPriceMode == ReferenceCostPriceUpdateMode.Always)
      {
        ReferenceCostPrice = newReferenceCostPrice;
      }
      UpdatedAt = SystemTime.NowTruncToSeconds();
    }

    private bool PricesAreEqual(Prices newPrices)
    {
      return (main == newPrices[SaleFormatRole.Main] && addin == newPrices[SaleFormatRole.Addin] &&
              menuItem == newPrices[SaleFormatRole.MenuItem]);
    }

    public bool IsEmpty
    {
      // Unlike Prices.IsEmpty, a specific VAT id alone makes the entry non-empty.
      get { return !main.HasValue && !addin.HasValue && !menuItem.HasValue && !SpecificVatId.HasValue; }
    }

    /// <summary>
    /// Cost, VAT id and UpdatedAt take part too, so the same prices saved in different seconds are
    /// not equal.
    /// </summary>
    public bool Equals(SaleFormatPrice other)
    {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      return
          main == other.main &&
          addin == other.addin &&
          menuItem == other.menuItem &&
          ReferenceCostPrice == other.ReferenceCostPrice &&
          UpdatedAt.Equals(other.UpdatedAt) &&
          SpecificVatId == other.SpecificVatId;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((SaleFormatPrice)obj);
    }

    public override int GetHashCode()
    {
      return (((((((((main.GetHashCode()*397) ^ addin.GetHashCode())*397) ^ menuItem.GetHashCode())*397)
               ^ ReferenceCostPrice.GetHashCode())*397)
             ^ UpdatedAt.GetHashCode())*397) ^ SpecificVatId.GetHashCode();
    }
  }
}
