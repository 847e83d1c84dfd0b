/*
 * Keeps the sale prices of one tariff, one SaleFormatPrice per sale format id, along with the POS
 * groups the tariff is valid for. SetPrice either drops a format's entry or creates or updates it.
 * GetPrice, HasPrice, HasFormat and GetVatId read those entries, and GetPrice throws when the
 * asked-for role has no value. The shared Null instance ignores SetPrice and prices everything at
 * 0, while its other queries work on an always-empty dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Restaurant
{
  public class PriceList : LogicalDeletionEntity<PriceList>, IAssignableToPosGroups
  {
    /// <summary>
    /// Shared null object. SetPrice does nothing and GetPrice returns 0 without a check, so
    /// HasPrice and HasFormat on it stay false.
    /// </summary>
    public static readonly PriceList Null = new NullPriceList();

    /// <summary>
    /// Keyed by sale format id; ProductCount is the number of keys, so a format with only a
    /// specific VAT still counts.
    /// </summary>
    protected readonly IDictionary<int, SaleFormatPrice> formatPrices;

    private readonly ISet<PosGroup> validPosGroups;

    public PriceList()
        : this(string.Empty, TicketType.VatNotIncluded)
    {
    }

    public PriceList(string name, TicketType type)
    {
      Check.Require(name != null, "El nombre no puede ser nulo");
      Name = name;
      TicketType = type;
      formatPrices = new Dictionary<int, SaleFormatPrice>();
      validPosGroups = new HashSet<PosGroup>();
      // A new list is valid for every POS group until this flag is cleared; the validPosGroups set
      // is kept separately from the flag.
      ValidForAllPosGroups = true;
    }

    /// <summary>
    /// Nombre de la lista de precios
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Número de productos que hay en esta tarifa
    /// </summary>
    public int ProductCount
    {
      get { return formatPrices.Count; }
    }

    public TicketType TicketType { get; set; }

    /// <summary>
    /// Establece los precios para el producto indicado
    /// </summary>
    /// <param name="formatId">El id del formato a asignar</param>
    /// <param name="prices">Precios</param>
    /// <param name="specificVatId">IVA específico o null si no aplica</param>
    /// <param name="referenceSaleFormatCostPrice">El coste del producto validado por el usuario</param>
    public virtual void SetPrice(int formatId, decimal referenceSaleFormatCostPrice,
                                 Prices prices, int? specificVatId,
                                 ReferenceCostPriceUpdateMode updateCostPriceMode = ReferenceCostPriceUpdateMode.OnPriceChanged)
    {
      Check.Require(formatId > 0, "formatId debe ser > 0");
      Check.Require(prices != null, "Debe indicar los precios");
      Check.Require(specificVatId == null || specificVatId != 0, "El ID de impuesto no puede ser 0");

      // A format is removed only when all three prices are null and there is no VAT. new Prices()
      // is not empty, because its menu-item price defaults to 0, so passing it adds the format.
      if (prices.IsEmpty && !specificVatId.HasValue)
      {
        RemoveFormat(formatId);
      }
      else
      {
        AddOrUpdateFormat(formatId, referenceSaleFormatCostPrice, prices, updateCostPriceMode, specificVatId);
      }
    }

    private void AddOrUpdateFormat(int formatId, decimal referenceSaleFormatCostPrice,
                                   Prices prices, ReferenceCostPriceUpdateMode updateCostPriceMode,
                                   int? specificVatId)
    {
      if (!formatPrices.ContainsKey(formatId))
      {
        // A fresh entry already holds these values, so the Update call that follows returns early
        // and leaves it unchanged.
        formatPrices.Add(formatId, new SaleFormatPrice(referenceSaleFormatCostPrice, prices, specificVatId));
      }
      // For an existing entry with OnPriceChanged, the cost is stored only if a price differs.
      // With unchanged prices, 5 to 6 as the cost keeps 5 but refreshes UpdatedAt.
      formatPrices[formatId].Update(referenceSaleFormatCostPrice, prices, updateCostPriceMode);
      // Update does not touch the VAT, so it is set here and overwritten every time, with null
      // clearing a previous specific VAT.
      formatPrices[formatId].SpecificVatId = specificVatId;
    }

    /// <summary>
    /// Obtiene el precio para el formato indicado
    /// </summary>
    /// <exception cref="DomainException">El producto no tiene un precio definido</exception>
    /// <param name="formatId">Id del formato del cual se quiere conocer su precio</param>
    /// <param name="saleFormatRole">el rol para el formato</param>
    /// <returns>El precio actual del producto</returns>
    public virtual decimal GetPrice(int formatId, SaleFormatRole saleFormatRole)
    {
      Check.Require(formatId > 0, "formatId debe ser > 0");

      // This fails both when the format is absent and when it exists with a null price for this
      // role, such as a format that has only a main price.
      if (!HasPrice(formatId, saleFormatRole))
        throw new DomainException(Localize.Text(Res.Msg.MSG_PRODUCT_WITHOUT_SALE_PRICE, formatId));

      // Safe to unwrap, since HasPrice has just confirmed the value exists.
      return formatPrices[formatId][saleFormatRole].Value;
    }

    public bool HasFormat(int formatId)
    {
      return formatPrices.ContainsKey(formatId);
    }

    public bool HasPrice(int formatId, SaleFormatRole saleFormatRole)
    {
      if (!HasFormat(formatId))
        return false;

      return formatPrices[formatId][saleFormatRole].HasValue;
    }

    public int? GetVatId(int saleFormatId)
    {
      if (!HasFormat(saleFormatId))
        return null;

      // A null result means either no entry for the format or an entry without a specific VAT.
      return formatPrices[saleFormatId].SpecificVatId;
    }

    public void RemoveFormat(int formatId)
    {
      // Removing an unknown id is a no-op.
      if (HasFormat(formatId))
        formatPrices.Remove(formatId);
    }

    #region Implementación de IAssignableToPosGroups

    public IEnumerable<PosGroup> ValidPosGroups
    {
      get { return validPosGroups; }
    }

    public bool ValidForAllPosGroups { get; set; }

    public void ClearPosGroups()
    {
      validPosGroups.Clear();
    }

    public void AddPosGroups(IEnumerable<PosGroup> groups)
    {
      // The source is enumerated once into a list before it is added.
      validPosGroups.AddAll(groups.ToList());
    }

    #endregion

    public override string ToString()
    {
      // Id comes from the entity base class.
      return string.Format("Tarifa/{0}: {1}", Id, Name);
    }

    private class NullPriceList : PriceList
    {
      public override void SetPrice(int formatId, decimal referenceSaleFormatCostPrice, Prices prices, int? specificVatId,
                                    ReferenceCostPriceUpdateMode updateCostPriceMode = ReferenceCostPriceUpdateMode.OnPriceChanged)
      {
      }

      public override decimal GetPrice(int formatId, SaleFormatRole saleFormatRole)
      {
        return 0;
      }

      public override string ToString()
      {
        return "NullPriceList";
      }
    }
  }
}
