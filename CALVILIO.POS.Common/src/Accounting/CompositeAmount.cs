/*
 * Combines several AbstractAmount parts into one amount, building each of the ten tax slots and
 * the service charge from the matching slot of every part. GetTax picks one of three paths per
 * slot. When any part is a DynamicAdjustmentAmount with deltas, the parts' figures are summed as
 * they are. When VAT is excluded, gross is summed and net is rebuilt from it. When VAT is
 * included, net is summed and gross is backed out of it. The first two paths add that slot's
 * TaxAdjustment entry, and the third requires the entry to be empty. Every property read
 * recomputes from the parts, and nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Common.Accounting
{
    public class CompositeAmount : AbstractAmount
    {
        /// <summary>
        /// Every rounding in this class uses two places; the decimal places of the TaxAdjustment
        /// passed in are not consulted here.
        /// </summary>
        private const int DECIMAL_PLACES = 2;
        private readonly IEnumerable<AbstractAmount> amounts;
        private readonly bool isVatIncluded;
        private readonly bool applySurcharge;
        private readonly TaxAdjustment taxAdjustment;

        public CompositeAmount(IEnumerable<AbstractAmount> amounts, bool applySurcharge, bool isVatIncluded, TaxAdjustment taxAdjustment = null)
        {
            this.applySurcharge = applySurcharge;
            this.isVatIncluded = isVatIncluded;
            // A null adjustment becomes an empty one, whose Get returns TaxAmount.Null for every
            // slot, so the adding steps below need no null checks.
            this.taxAdjustment = taxAdjustment ?? new TaxAdjustment(0);
            // ToArray copies the sequence once, so the repeated enumerations below see a fixed set
            // of parts and do not re-run a lazy query.
            this.amounts = amounts.ToArray();
        }

        public override decimal Surcharge => AllTaxes.Sum(x => x.Surcharge);
        /// <summary>
        /// Net and Total are derived from the three sums rather than read from the parts.
        /// </summary>
        public override decimal Net => Gross + Tax + Surcharge;
        public override decimal Gross => AllTaxes.Sum(x => x.Gross);
        public override decimal Tax => AllTaxes.Sum(x => x.Tax);
        public override decimal Total => Net;

        /// <summary>
        /// Order matters. Adjustments are checked before the VAT flag, so with any adjusted part
        /// the flag is ignored and the VAT-included rule against slot adjustments is never applied.
        /// With no parts the slot is TaxAmount.Null, even if an adjustment exists for it.
        /// </summary>
        private TaxAmount GetTax(Func<AbstractAmount, TaxAmount> taxSelector, TaxAmount adjustment)
        {
            if (!amounts.Any()) return TaxAmount.Null;
            if (HasAdjustments) return GetTaxFromAdjustments(taxSelector, adjustment);
            if (!isVatIncluded) return GetTaxVatNotIncluded(taxSelector, adjustment);
            return GetTaxVatIncluded(taxSelector, adjustment);
        }

        /// <summary>
        /// True only when at least one part is a DynamicAdjustmentAmount whose delta set is
        /// non-empty; plain DynamicAmount parts never trigger it.
        /// </summary>
        private bool HasAdjustments => amounts.OfType<DynamicAdjustmentAmount>().Any(x => x.HasAdjustment);

        /// <summary>
        /// Uses the parts' own figures. Gross, surcharge and tax are each summed and rounded
        /// separately, and net is their total plus the adjustment's net. Example: parts with gross
        /// 10.00, surcharge 0 and tax 2.10, plus an adjustment of gross 0.01 and tax 0, give gross
        /// 10.01 and net 12.11, so Tax reads 2.10.
        /// </summary>
        private TaxAmount GetTaxFromAdjustments(Func<AbstractAmount, TaxAmount> taxSelector, TaxAmount adjustment)
        {
            // Rates come from the first part whose slot has a nonzero VAT rate; when none has, the
            // ?? fallback gives zero for both rates.
            TaxAmount firstTax = amounts.Select(taxSelector).FirstOrDefault(x => x.VatRate != decimal.Zero) ?? TaxAmount.Null;
            decimal vatRate = firstTax.VatRate;
            decimal surchargeRate = firstTax.SurchargeRate;
            decimal gross = (Math.Round(amounts.Select(taxSelector).Sum(x => x.Gross), DECIMAL_PLACES));
            decimal surcharge = (Math.Round(amounts.Select(taxSelector).Sum(x => x.Surcharge), DECIMAL_PLACES));
            decimal tax = (Math.Round(amounts.Select(taxSelector).Sum(x => x.Tax), DECIMAL_PLACES));

            return new TaxAmount(
                vatRate,
                surchargeRate,
                gross + (Math.Round(adjustment.Gross, DECIMAL_PLACES)),
                surcharge + (Math.Round(adjustment.Surcharge, DECIMAL_PLACES)),
                gross + surcharge + tax + (Math.Round(adjustment.Net, DECIMAL_PLACES)));
        }

        /// <summary>
        /// Works back from the summed net: gross = net / (1 + VAT rate + surcharge rate when
        /// applied), and surcharge = that gross times the surcharge rate. Example: net 126.20, VAT
        /// 0.21 and surcharge 0.052 with applySurcharge give gross 100.00, surcharge 5.20 and Tax
        /// 21.00.
        /// </summary>
        private TaxAmount GetTaxVatIncluded(Func<AbstractAmount, TaxAmount> taxSelector, TaxAmount adjustment)
        {
            // Fails when this slot's adjustment has a nonzero VAT rate, gross or net, since
            // TaxAmount equality looks only at those three fields.
            Check.Require(Equals(adjustment, TaxAmount.Null), "No se pueden añadir ajustes a documentos con IVA incluido");
            TaxAmount firstTax = amounts.Select(taxSelector).FirstOrDefault(x => x.VatRate != decimal.Zero) ?? TaxAmount.Null;
            decimal vatRate = firstTax.VatRate;
            decimal surchargeRate = firstTax.SurchargeRate;
            decimal net = Math.Round(amounts.Select(taxSelector).Sum(x => x.Net), DECIMAL_PLACES);
            decimal surchargeRateToApply = applySurcharge ? surchargeRate : decimal.Zero;
            decimal baseGross = Math.Div(net, decimal.One + vatRate + surchargeRateToApply, DECIMAL_PLACES);
            decimal surcharge = applySurcharge ? Math.Mult(new[] { baseGross, surchargeRate }, DECIMAL_PLACES) : decimal.Zero;

            return new TaxAmount(
                vatRate,
                surchargeRate,
                baseGross + (Math.Round(adjustment.Gross, DECIMAL_PLACES)),
                surcharge + (Math.Round(adjustment.Surcharge, DECIMAL_PLACES)),
                net + (Math.Round(adjustment.Net, DECIMAL_PLACES)));
        }

        /// <summary>
        /// Rebuilds net from the summed gross instead of summing the parts' nets, so VAT is applied
        /// once to the total. Example: gross 100.00, VAT 0.21 and surcharge 0.052 with
        /// applySurcharge give net 121.00, surcharge 5.20 and a stored net of 126.20 before the
        /// adjustment.
        /// </summary>
        private TaxAmount GetTaxVatNotIncluded(Func<AbstractAmount, TaxAmount> taxSelector, TaxAmount adjustment)
        {
            TaxAmount firstTax = amounts.Select(taxSelector).FirstOrDefault(x => x.VatRate != decimal.Zero) ?? TaxAmount.Null;
            decimal gross = (Math.Round(amounts.Select(taxSelector).Sum(x => x.Gross), DECIMAL_PLACES));
            decimal net = Math.Mult(new[] { gross, decimal.One + firstTax.VatRate }, DECIMAL_PLACES);
            decimal surcharge = applySurcharge ? Math.Mult(new[] { gross, firstTax.SurchargeRate }, DECIMAL_PLACES) : decimal.Zero;

            return new TaxAmount(
                firstTax.VatRate,
                firstTax.SurchargeRate,
                gross + (Math.Round(adjustment.Gross, DECIMAL_PLACES)),
                surcharge + (Math.Round(adjustment.Surcharge, DECIMAL_PLACES)),
                net + surcharge + (Math.Round(adjustment.Net, DECIMAL_PLACES)));
        }

        /// <summary>
        /// Computed like the VAT-excluded path whatever isVatIncluded says, and with no adjustment
        /// added.
        /// </summary>
        private TaxAmount GetServiceCharge(Func<AbstractAmount, TaxAmount> serviceChargeSelector)
        {
            TaxAmount[] taxes = amounts.Select(serviceChargeSelector).ToArray();
            // Only parts with nonzero gross are grouped, so empty service charges carrying other
            // rates do not break the rule that all real service charges share one VAT and
            // surcharge rate pair.
            Check.Require(taxes.Where(x => x.Gross != decimal.Zero).GroupBy(x => new
            {
                x.VatRate,
                x.SurchargeRate
            }).Count() <= 1, "No pueden existir recargos con distinto porcentage o recargo");

            TaxAmount tax = taxes.FirstOrDefault(x => x.VatRate != decimal.Zero) ?? TaxAmount.Null;
            decimal gross = Math.Round(amounts.Select(serviceChargeSelector).Sum(x => x.Gross), DECIMAL_PLACES);
            decimal net = Math.Mult(new[] { gross, decimal.One + tax.VatRate }, DECIMAL_PLACES);
            decimal surcharge = applySurcharge ? Math.Mult(new[] { gross, tax.SurchargeRate }, DECIMAL_PLACES) : decimal.Zero;

            return new TaxAmount(tax.VatRate, tax.SurchargeRate, gross, surcharge, net + surcharge);
        }

        /// <summary>
        /// Each slot reads its own TaxAdjustment entry by id, and the whole calculation reruns on
        /// every access.
        /// </summary>
        public override TaxAmount Tax1 => GetTax(x => x.Tax1, taxAdjustment.Get(1));
        public override TaxAmount Tax2 => GetTax(x => x.Tax2, taxAdjustment.Get(2));
        public override TaxAmount Tax3 => GetTax(x => x.Tax3, taxAdjustment.Get(3));
        public override TaxAmount Tax4 => GetTax(x => x.Tax4, taxAdjustment.Get(4));
        public override TaxAmount Tax5 => GetTax(x => x.Tax5, taxAdjustment.Get(5));
        public override TaxAmount Tax6 => GetTax(x => x.Tax6, taxAdjustment.Get(6));
        public override TaxAmount Tax7 => GetTax(x => x.Tax7, taxAdjustment.Get(7));
        public override TaxAmount Tax8 => GetTax(x => x.Tax8, taxAdjustment.Get(8));
        public override TaxAmount Tax9 => GetTax(x => x.Tax9, taxAdjustment.Get(9));
        public override TaxAmount Tax10 => GetTax(x => x.Tax10, taxAdjustment.Get(10));
        public override TaxAmount ServiceCharge => GetServiceCharge(x => x.ServiceCharge);
    }
}
