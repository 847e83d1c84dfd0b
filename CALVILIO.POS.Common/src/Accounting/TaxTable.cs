using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using static CALVILIO.Common.DBC.Check;

namespace CALVILIO.POS.Common.Accounting;

/// <summary>
/// Tabla de Impuestos donde es posible acumular importes parciales asociados a distintos porcentajes de IVA. El valor de cada
/// IVA recalcula los de Recargo de Equivalencia y cuotas.
/// </summary>
public class TaxTable
{
    #region Constants

    /// <summary>
    /// Totals from the Get*Amount methods are rounded to this many places. Per-row products use the
    /// constructor's decimalPlaces instead.
    /// </summary>
    private const int DECIMAL_PLACES_IN_TOTALS = 2;

    #endregion

    #region Fields

    private readonly IList<TaxRow> taxes;
    /// <summary>
    /// The last rates passed to ApplyDiscounts. GetCashDiscount and GetDiscountRateInCash rely on
    /// them, and Equals and GetHashCode compare them.
    /// </summary>
    private decimal currentDiscountRate;
    private decimal currentCashDiscountRate;
    private readonly int decimalPlaces;

    #endregion

    #region Construction and destruction constructors

    /// <summary>
    /// Rows are created lazily by GetByVatId, so a new table has no rows and every total starts at
    /// zero.
    /// </summary>
    public TaxTable(bool unitPricesIncludeVat, bool applySurcharge, int precision = 2)
    {
        taxes = new List<TaxRow>();
        UnitPricesIncludeVat = unitPricesIncludeVat;
        ApplySurcharge = applySurcharge;
        this.decimalPlaces = precision;
    }

    #endregion

    #region Properties

    public bool ApplySurcharge { get; set; }

    public bool UnitPricesIncludeVat { get; }

    #endregion

    #region Methods.Public

    /// <summary>
    /// This sets the current rates as state on the table, so later calls to GetTaxAmount or
    /// GetSurchargeAmount see these discounts.
    /// </summary>
    public decimal ApplyDiscountsAndGetNetAmount(decimal discountRate, decimal cashDiscountRate)
    {
        ApplyDiscounts(discountRate, cashDiscountRate);
        return GetNetAmount();
    }

    /// <summary>
    /// Devuelve la suma todas las cuotas de Recargo de Equivalencia. Esta función ignora los descuentos (tanto el de
    /// línea como el de cabecera).
    /// </summary>
    public decimal GetSurchargeAmount(decimal deltaAmount = 0)
    {
        // Each delta is added before rounding, so a caller can fold an adjustment into the rounded
        // total.
        return CALVILIO.POS.Common.Ordering.Math.Round(taxes.Sum(t => t.GetTaxAmount(UnitPricesIncludeVat, ApplySurcharge).Surcharge) + deltaAmount, DECIMAL_PLACES_IN_TOTALS);
    }

    /// <summary>
    /// Devuelve la suma del total neto en todos los impuestos. Sólo es válida si se establece <c>UnitPricesIncludeVat=false</c>,
    /// en cuyo caso se aplican los descuentos sobre la base imponible acumulada.
    /// </summary>
    public decimal GetNetAmount(decimal deltaGrossAmount = 0, decimal deltaTaxAmount = 0, decimal deltaSurchargeAmount = 0, decimal deltaNetAmount = 0)
    {
        // With VAT-inclusive prices the rows' Net values are summed. Otherwise the net is built as
        // gross plus tax plus surcharge, each rounded separately.
        return UnitPricesIncludeVat
            ? CALVILIO.POS.Common.Ordering.Math.Round(taxes.Sum(t => t.GetTaxAmount(UnitPricesIncludeVat, ApplySurcharge).Net) + deltaNetAmount, DECIMAL_PLACES_IN_TOTALS)
            : GetGrossAmount(deltaGrossAmount) + GetTaxAmount(deltaTaxAmount) + GetSurchargeAmount(deltaSurchargeAmount);
    }

    /// <summary>
    /// Devuelve la suma del total bruto en todos los impuestos. Sólo es válida si se establece <c>UnitPricesIncludeVat=true</c>,
    /// en cuyo caso se aplican los descuentos sobre la base imponible acumulada.
    /// En este caso este método no es el opuesto a <c>GetGrossAmount</c>
    /// 
    /// Gross Amount = Total 
    /// Net Amount = Base Imponible
    /// </summary>
    public decimal GetGrossAmount(decimal deltaGrossAmount = 0, decimal deltaTaxAmount = 0, decimal deltaSurchargeAmount = 0, decimal deltaNetAmount = 0)
    {
        // This calls GetNetAmount and GetNetAmount calls this, but each takes the other branch for
        // the same UnitPricesIncludeVat, so the pair never loops.
        return UnitPricesIncludeVat
            ? GetNetAmount(deltaNetAmount: deltaNetAmount) - GetTaxAmount(deltaTaxAmount) - GetSurchargeAmount(deltaSurchargeAmount)
            : CALVILIO.POS.Common.Ordering.Math.Round(taxes.Sum(t => t.GetTaxAmount(UnitPricesIncludeVat, ApplySurcharge).Gross) + deltaGrossAmount, DECIMAL_PLACES_IN_TOTALS);
    }

    /// <summary>
    /// Devuelve la suma de las cuotas de IVA de todos los impuestos. Si <c>UnitPricesIncludeVat=false</c>, se aplican los
    /// descuentos sobre la base imponible acumulada.
    /// </summary>
    public decimal GetTaxAmount(decimal deltaAmount = 0)
    {
        return CALVILIO.POS.Common.Ordering.Math.Round(taxes.Sum(t => t.GetTaxAmount(UnitPricesIncludeVat, ApplySurcharge).Tax) + deltaAmount, DECIMAL_PLACES_IN_TOTALS);
    }

    /// <summary>
    /// Devuelve el importe del descuento
    /// </summary>
    private decimal GetCashDiscount()
    {
        // The rate is copied first because the calls below overwrite currentCashDiscountRate.
        var cashDiscountRate = currentCashDiscountRate;
        var netAmount = GetNetAmount();
        // This recomputes every row without the cash discount and then restores it, so rows end in
        // the same discounted state they had before.
        var netAmountWithoutCashDiscount = ApplyDiscountsAndGetNetAmount(currentDiscountRate, 0);
        ApplyDiscountsAndGetNetAmount(currentDiscountRate, cashDiscountRate);
        return netAmountWithoutCashDiscount - netAmount;
    }

    /// <summary>
    /// Devuelve el porcentaje del descuento
    /// </summary>
    public decimal GetDiscountRateInCash()
    {
        // The current rates are saved because GetCashDiscount and the next call overwrite them.
        // The last ApplyDiscountsAndGetNetAmount puts them back.
        var currentSaveCashDiscountRate = currentCashDiscountRate;
        var currentSaveDiscountRate = currentDiscountRate;
        var cashDiscount = GetCashDiscount();
        // A header rate of 0 expresses the cash amount as a rate over the undiscounted total.
        var cashDiscountRateIfWereApplied = GetCashDiscountRateIfWereApplied(0, cashDiscount);
        var priceWithCashDiscountRateApplied = ApplyDiscountsAndGetNetAmount(0, cashDiscountRateIfWereApplied);
        var priceWithNeitherCashDiscountRate = ApplyDiscountsAndGetNetAmount(currentSaveDiscountRate, currentSaveCashDiscountRate);
        return priceWithCashDiscountRateApplied - priceWithNeitherCashDiscountRate;
    }

    /// <summary>
    /// Permite obtener la suma de importes de impuestos para un IVA concreto.
    /// </summary>
    public TaxAmount GetTaxAmountFor(int vatId)
    {
        // An unknown vatId adds an empty row to the table as a side effect of GetByVatId.
        return GetByVatId(vatId).GetTaxAmount(UnitPricesIncludeVat, ApplySurcharge);
    }

    /// <summary>
    /// Acumula los importes en el impuesto correspondiente. Este método siempre asume los tipos asignados a Ágora.
    /// </summary>
    public void Accumulate(int vatId, decimal vatRate, decimal surchargeRate, decimal unitPrice, decimal quantity, decimal discountRate, decimal cashDiscountRate)
    {
        Accumulate(vatId, vatRate, surchargeRate, unitPrice, quantity, discountRate, cashDiscountRate, out _);
    }

    /// <summary>
    /// Acumula los importes en el impuesto correspondiente. Este método siempre asume los tipos asignados a Ágora.
    /// También retorna el descuento en cash aplicado.
    /// </summary>
    public void Accumulate(int vatId, decimal vatRate, decimal surchargeRate, decimal unitPrice, decimal quantity, decimal discountRate, decimal cashDiscountRate, out decimal actuallyAppliedCashDiscount)
    {
        // Only vatId values from 1 to 10 are accepted.
        Require(vatId > 0 && vatId <= 10, "Sólo se pueden acumular impuestos existentes en Ágora");

        var taxRow = new TaxRow(vatId, decimalPlaces) { VatRate = vatRate, SurchargeRate = surchargeRate };
        // Worked example: 10 × 2 = 20, a 10% line discount gives 18, and a 5% cash discount gives
        // 17.10, so the cash discount applied is 0.90. Each step uses decimalPlaces.
        var originalAmount = CALVILIO.POS.Common.Ordering.Math.Mult(new[] { unitPrice, quantity }, decimalPlaces);
        var withLineDiscount = CALVILIO.POS.Common.Ordering.Math.Mult(new[] { originalAmount, Decimal.One - discountRate }, decimalPlaces);
        var finalAmount = CALVILIO.POS.Common.Ordering.Math.Mult(new[] { withLineDiscount, Decimal.One - cashDiscountRate }, decimalPlaces);
        actuallyAppliedCashDiscount = withLineDiscount - finalAmount;

        taxRow.OriginalTotalAmount = finalAmount;
        // Only finalAmount is accumulated, so the row's OriginalTotalAmount already includes the
        // line and cash discounts.
        Accumulate(taxRow);
    }

    public void Accumulate(TaxRow taxRow)
    {
        // The latest rates overwrite earlier ones for the same vatId, while the amounts are added
        // together.
        TaxRow row = GetByVatId(taxRow.VatId);
        row.VatRate = taxRow.VatRate;
        row.SurchargeRate = taxRow.SurchargeRate;
        row.OriginalTotalAmount += taxRow.OriginalTotalAmount;
    }

    public TaxRow GetByVatId(int vatId)
    {
        // This is get-or-create. Calling it for a new vatId adds a zero row, which then takes part
        // in Equals and GetHashCode.
        TaxRow row = taxes.FirstOrDefault(t => t.VatId == vatId);

        if (row == null)
        {
            row = new TaxRow(vatId, decimalPlaces);
            taxes.Add(row);
        }

        return row;
    }

    public decimal GetTotalAmount()
    {
        // This is not rounded, unlike the Get*Amount totals.
        return taxes.Sum(t => t.OriginalTotalAmount);
    }

    public decimal GetTotalAmountWithDiscountsApplied()
    {
        // These values only reflect the rates from the last ApplyDiscounts call. Rows added since
        // then keep whatever value they had.
        return taxes.Sum(t => t.TotalAmountWithDiscountsApplied);
    }

    public void ApplyDiscounts(decimal discountRate, decimal cashDiscountRate)
    {
        currentDiscountRate = discountRate;
        currentCashDiscountRate = cashDiscountRate;

        foreach (TaxRow t in taxes)
        {
            // Both rates are multiplied, not added. For example, 10% and 5% give 0.9 × 0.95 =
            // 0.855 of the amount.
            t.TotalAmountWithDiscountsApplied = CALVILIO.POS.Common.Ordering.Math.Mult(new[] { t.OriginalTotalAmount, Decimal.One - discountRate, Decimal.One - cashDiscountRate }, decimalPlaces);
        }
    }

    /// <summary>
    /// Devuelve el porcentaje aplicado que daba lugar al descuento en efectivo cuando <c>discountRate</c> daba el porcentaje
    /// elegido en el documento incial
    /// </summary>
    public decimal GetCashDiscountRateIfWereApplied(decimal discountRate, decimal cashDiscount)
    {
        var totalPrice = CALVILIO.POS.Common.Ordering.Math.Mult(new[] { GetTotalAmount(), Decimal.One - discountRate }, decimalPlaces);
        var pctAplicado = 0m;
        // An empty or zero total returns a rate of 0 instead of dividing by zero.
        if (totalPrice != Decimal.Zero)
        {
            pctAplicado = cashDiscount / totalPrice;
        }

        return pctAplicado;
    }

    public bool Equals(TaxTable obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Rows are compared with StrictEquals, and the surcharge flag and decimalPlaces are left
        // out of the comparison.
        return obj.taxes.StrictEquals(taxes) &&
               obj.UnitPricesIncludeVat.Equals(UnitPricesIncludeVat) &&
               obj.currentDiscountRate == currentDiscountRate &&
               obj.currentCashDiscountRate == currentCashDiscountRate;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // An exact type match is required, so a subclass instance never equals a TaxTable.
        if (obj.GetType() != typeof(TaxTable))
        {
            return false;
        }

        return Equals((TaxTable)obj);
    }

    public override int GetHashCode()
    {
        // Row hashes are combined in list order, so the result depends on the order in which VAT
        // ids were first used.
        return (((((taxes.Aggregate(0, (h, r) => (h * 397) ^ r.GetHashCode()) * 397)
            ^ UnitPricesIncludeVat.GetHashCode()) * 397)
            ^ currentDiscountRate.GetHashCode()) * 397)
            ^ currentCashDiscountRate.GetHashCode();
    }

    #endregion
}
