/*
 * Computes document totals purely from the request, without loading anything. The request's lines
 * are accumulated into a tax table, line and document discounts are applied, and the table is
 * combined with the tax deltas the caller sends. The resulting calculator supplies gross, net, tax
 * and surcharge totals, plus a per-rate breakdown of non-zero taxes. Tax table, cash discount and
 * adjustment all work at five decimal places.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Server.Handlers.Common;
using TaxTable = CALVILIO.POS.Common.Accounting.TaxTable;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetDocumentTotalsHandler : AutoCommitMessageHandler<GetDocumentTotalRequest>
    {
        protected override AbstractMessage Process(GetDocumentTotalRequest request)
        {
            // The tax table goes in as a delegate, so when and how often it is built is left to
            // DynamicAdjustmentAmount. The adjustment is built right away.
            var calculator = new DynamicAdjustmentAmount(() => CreateTaxTable(request), CreateAdjustment(request));

            // Each tax row takes the VatId of the first line with the same VAT rate, so two VAT
            // ids sharing a rate both report the first id. First throws if no line has that rate.
            var response = new DocumentTotalDTO
            {
                GrossAmount = calculator.Gross,
                NetAmount = calculator.Net,
                TaxAmount = calculator.Tax,
                SurchargeAmount = calculator.Surcharge,
                Taxes = calculator.NonZeroTaxes.Select(x => new TaxDTO
                {
                    VatId = request.Lines.First(vat => vat.VatRate == x.VatRate).VatId,
                    Gross = x.Gross,
                    Surcharge = x.Surcharge,
                    SurchargeRate = x.SurchargeRate,
                    Tax = x.Tax,
                    VatRate = x.VatRate
                }).ToArray()
            };

            return new GetDocumentTotalResponse { Total = response };
        }

        private TaxTable CreateTaxTable(GetDocumentTotalRequest request)
        {
            var taxTable = new TaxTable(request.PricesIncludeVat, request.ApplySurcharge, 5);
            var lineHelper = new LineAmountHelper();

            foreach (var line in request.Lines)
            {
                // Dividing by 100 turns the line's percentage into the rate form that Accumulate
                // takes.
                var discountRate = line.DiscountPercentage/100;
                var cashDiscountAmount = lineHelper.GetCashDiscountRate(line.Quantity, line.Price, discountRate, line.CashDiscount, 5);

                taxTable.Accumulate(line.VatId, line.VatRate, line.SurchargeRate, line.Price, line.Quantity, discountRate, cashDiscountAmount);
            }

            // The document cash discount rate is derived from the accumulated lines, so it must be
            // computed after the loop and before ApplyDiscounts changes the table.
            var cashDiscountRate = taxTable.GetCashDiscountRateIfWereApplied(request.DiscountPercentage/100, request.CashDiscount);
            taxTable.ApplyDiscounts(request.DiscountPercentage/100, cashDiscountRate);

            return taxTable;
        }

        private TaxAdjustment CreateAdjustment(GetDocumentTotalRequest request)
        {
            // Only VAT ids present on the current lines are kept, so deltas for any other VAT id
            // are ignored.
            var currentVatIds = request.Lines.Select(x => x.VatId).Distinct().ToArray();

            var adjustment = new TaxAdjustment(5);
            var deltas = request.TaxDeltas
                .Where(x => currentVatIds.Contains(x.VatId))
                .Select(x => new TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge));

            adjustment.Set(deltas);

            return adjustment;
        }
    }
}
