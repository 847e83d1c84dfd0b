/*
 * Keeps one TaxRow per VAT id, adds discounted line amounts into it, and sums each row's TaxAmount
 * parts across rows. ApplyDiscounts records the current discount and cash discount rates and
 * rewrites every row's discounted total from its original total. GetCashDiscount and
 * GetDiscountRateInCash recompute with trial rates through ApplyDiscountsAndGetNetAmount, which
 * changes this shared state, so each ends by reapplying the rates it found on entry. Equality and
 * hashing cover the rows, the VAT-inclusion flag and both current rates, but not precision or
 * ApplySurcharge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Accounting;

namespace CALVILIO.POS.Common.Ordering
{
    public class TaxTable
    {
        private readonly IList<TaxRow> taxes;
        private readonly bool unitPricesIncludeVat;
        private readonly int precision;
        /// <summary>
        /// Last rates passed to ApplyDiscounts; methods that try other rates must put these back.
        /// </summary>
        private decimal currentDiscountRate;
		private decimal currentCashDiscountRate;

        public TaxTable(bool unitPricesIncludeVat, bool applySurcharge, int precision = 2)
        {
            this.precision = precision;
            taxes = new List<TaxRow>();
            this.unitPricesIncludeVat = unitPricesIncludeVat;
            ApplySurcharge = applySurcharge;
        }

        public bool ApplySurcharge { get; set;}

        /// <summary>
        /// The rates stay current after the call, so later Get* sums reflect them.
        /// </summary>
        public decimal ApplyDiscountsAndGetNetAmount(decimal discountRate, decimal cashDiscountRate)
        {
            ApplyDiscounts(discountRate, cashDiscountRate);
            return taxes.Sum(t => t.GetTaxAmount(unitPricesIncludeVat, ApplySurcharge).Net);
        }
		public decimal GetSurchargeAmount()
        {
            return taxes.Sum(t => t.GetTaxAmount(unitPricesIncludeVat, ApplySurcharge).Surcharge);
        }
        public decimal GetNetAmount()
        {
            return taxes.Sum(t => t.GetTaxAmount(unitPricesIncludeVat, ApplySurcharge).Net);
        }
		public decimal GetGrossAmount()
        {
            return taxes.Sum(t => t.GetTaxAmount(unitPricesIncludeVat, ApplySurcharge).Gross);
        }
        public decimal GetTaxAmount()
        {
            return taxes.Sum(t => t.GetTaxAmount(unitPricesIncludeVat, ApplySurcharge).Tax);
        }
        /// <summary>
        /// Net at the current rates minus net with the cash rate set to zero, so only the cash
        /// discount's effect remains. For rates 0.1 and 0.05, it compares net at (0.1, 0) with net
        /// at (0.1, 0.05).
        /// </summary>
        private decimal GetCashDiscount()
        {
            var currentDiscountRateCopy = currentCashDiscountRate;

            var withNoDiscount = GetNetAmount();
            var withDiscount = ApplyDiscountsAndGetNetAmount(currentDiscountRate, 0);

            ApplyDiscountsAndGetNetAmount(currentDiscountRate, currentDiscountRateCopy);

            return withDiscount - withNoDiscount;
        }
        /// <summary>
        /// Turns the cash discount amount into a rate over the undiscounted total and nets with
        /// only that rate. It then subtracts net at the rates found on entry, and that last call
        /// also reinstates them.
        /// </summary>
        public decimal GetDiscountRateInCash()
        {
            var currentCashDiscountRateCopy = currentCashDiscountRate;
            var currentDiscountRateCopy = currentDiscountRate;

            var amount = GetCashDiscount();

            decimal cashDiscount = GetCashDiscountRateIfWereApplied(0, amount);

            var withCashDiscount = ApplyDiscountsAndGetNetAmount(0, cashDiscount);

            var withNoCashDiscount = ApplyDiscountsAndGetNetAmount(currentDiscountRateCopy, currentCashDiscountRateCopy);

            return withCashDiscount - withNoCashDiscount;
        }
        public TaxAmount GetTaxAmountFor(int vatId)
        {
            var taxRow = GetByVatId(vatId);
            return taxRow.GetTaxAmount(unitPricesIncludeVat, ApplySurcharge);
        }

        /// <summary>
        /// The amount stored is unitPrice × quantity × (1 − discountRate) × (1 − cashDiscountRate).
        /// For example, 10 × 3 = 30, a discount of 0.1 gives 27, and a cash discount of 0.05 gives
        /// 25.65.
        /// </summary>
        public void Accumulate(int vatId, decimal vatRate, decimal surchargeRate, decimal unitPrice, decimal quantity,
                        decimal discountRate, decimal cashDiscountRate)
        {
            var taxRow = new TaxRow(vatId, precision) { VatRate = vatRate, SurchargeRate = surchargeRate };

            decimal originalTotalAmount = Math.Mult(unitPrice, quantity);

            decimal unitPriceWithDiscount = Math.Mult(originalTotalAmount, (1 - discountRate));
            decimal unitPriceWithCashDiscount = Math.Mult(unitPriceWithDiscount, (1 - cashDiscountRate));

            taxRow.OriginalTotalAmount = unitPriceWithCashDiscount;
            Accumulate(taxRow);
        }

        /// <summary>
        /// Rates are overwritten by the latest row, while amounts add up. The discounted total is
        /// not refreshed until ApplyDiscounts runs again.
        /// </summary>
        public void Accumulate(TaxRow taxRow)
        {
            var taxRowInList = GetByVatId(taxRow.VatId);

            taxRowInList.VatRate = taxRow.VatRate;
            taxRowInList.SurchargeRate = taxRow.SurchargeRate;
            taxRowInList.OriginalTotalAmount += taxRow.OriginalTotalAmount;
        }

        /// <summary>
        /// Get-or-create, so looking up an unknown id, including through GetTaxAmountFor, adds an
        /// empty row to the table.
        /// </summary>
        public TaxRow GetByVatId(int vatId)
        {
            var existingTaxWithVatId = taxes.FirstOrDefault(t => t.VatId == vatId);
            if (existingTaxWithVatId != null)
            {
                return existingTaxWithVatId;
            }
            var newTax = new TaxRow(vatId, precision);
            taxes.Add(newTax);

            return newTax;
        }

        public decimal GetTotalAmount()
        {
            return taxes.Sum(t => t.OriginalTotalAmount);
        }

        public decimal GetTotalAmountWithDiscountsApplied()
        {
            return taxes.Sum(t => t.TotalAmountWithDiscountsApplied);
        }

        public void ApplyDiscounts(decimal discountRate, decimal cashDiscountRate)
        {
            currentDiscountRate = discountRate;
			currentCashDiscountRate = cashDiscountRate;
            foreach (var taxRow in taxes)
            {
                // Always computed from the original total, so repeated calls replace earlier
                // discounts instead of stacking them.
                taxRow.TotalAmountWithDiscountsApplied = Math.Mult(taxRow.OriginalTotalAmount, (1 - discountRate), (1 - cashDiscountRate));
            }
        }

        /// <summary>
        /// Rate = cashDiscount / (total × (1 − discountRate)). For a total of 200 and discountRate
        /// 0.1, the base is 180, so a cashDiscount of 9 gives 0.05. A zero base, for example an
        /// empty table or discountRate 1, returns 0.
        /// </summary>
        public decimal GetCashDiscountRateIfWereApplied(decimal discountRate, decimal cashDiscount)
        {
            var totalAmount = Math.Mult(GetTotalAmount(), 1 - discountRate);

            var cashDiscountRateWhenDiscountRateIs = 0m;

            if (totalAmount != 0m)
            {
                cashDiscountRateWhenDiscountRateIs = cashDiscount / totalAmount;
            }

            return cashDiscountRateWhenDiscountRateIs;
        }

        public bool Equals(TaxTable obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if(obj.taxes.StrictEquals(taxes) &&
                obj.unitPricesIncludeVat.Equals(unitPricesIncludeVat) &&
                obj.currentDiscountRate == currentDiscountRate &&
                obj.currentCashDiscountRate == currentCashDiscountRate)
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match, so an instance of a subclass never equals a TaxTable.
            if (obj.GetType() != typeof(TaxTable))
                return false;
            return Equals((TaxTable)obj);
        }

        public override int GetHashCode()
        {
            // Folds the rows in list order, so the same rows added in another order usually hash
            // differently.
            int hash = taxes.Aggregate(0, (h, r) => h * 397 ^ r.GetHashCode());
            hash = (hash * 397) ^ unitPricesIncludeVat.GetHashCode();
            hash = (hash * 397) ^ currentDiscountRate.GetHashCode();
            hash = (hash * 397) ^ currentCashDiscountRate.GetHashCode();

            return hash;
        }
    }
}
