/*
 * Computes ticket totals for a preview and folds the service charge into them without changing the
 * ticket's state. Every getter calls CreateTable from the base class, which was given
 * ticket.CreateTaxTable, so the figures follow the ticket's current lines. The service charge is
 * modelled as a separate tax table holding a single accumulated entry. Its gross, tax and
 * surcharge are added to the ticket's own amounts, and its per-tax figures are merged into Tax1 to
 * Tax10.
 */
using System;
using System.Linq;

using CALVILIO.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using Math = CALVILIO.POS.Common.Ordering.Math;
using TaxTable = CALVILIO.POS.Common.Accounting.TaxTable;

namespace CALVILIO.POS.Domain.Ordering {
    /// <summary>
    /// Sólo para ser utilizado en la precomanda.
    /// Calcula un TicketAmount dinámico y aplica el cargo de servicio en el Total y el Surcharge.
    /// </summary>
    public class DynamicTicketAmount : DynamicAmount {
        private readonly Ticket ticket;

        public DynamicTicketAmount(Ticket ticket) : base(ticket.CreateTaxTable)
        {
            this.ticket = ticket;
        }

        public override decimal Total {
            get {
                // Example: with Gross 100, Tax 10 and Surcharge 0, Total is 110 for any ticket
                // type except VatNotIncluded, where Total is 100.
                return ticket.TicketType != TicketType.VatNotIncluded ? Net : Gross;
            }
        }
        public override decimal Surcharge {
            get { return CreateTable().GetSurchargeAmount(decimal.Zero) + ServiceCharge.Surcharge; }
        }
        public override decimal Net {
            // Net is rebuilt from the three parts rather than read from the table. Each part
            // already includes its service-charge share, so the service charge is counted exactly
            // once.
            get { return Gross + Tax + Surcharge; }
        }
        public override decimal Tax {
            get { return CreateTable().GetTaxAmount(decimal.Zero) + ServiceCharge.Tax; }
        }
        public override decimal Gross {
            get { return CreateTable().GetGrossAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero) + ServiceCharge.Gross; }
        }
        //Este método replica la lógica utilizada en el Ticket, pero sin cambiar su estado, para poder hacer la previsualización.
        private decimal GetServiceChargeAmount(TaxTable ticketTaxTable) {
            var serviceCharge = ticket.AppliedServiceCharge;
            //Ticket taxTable, starting from the ticket's table.

            var serviceChargeTableWithNoDiscounts = ticket.CreateTaxTable();
            // Discounts are set to zero on this second table, so it gives the undiscounted base
            // used when the service charge ignores ticket discounts.
            serviceChargeTableWithNoDiscounts.ApplyDiscounts(decimal.Zero, decimal.Zero);

            // The net-based total subtracts the surcharge, so the equivalence surcharge never
            // forms part of the service-charge base, whichever table is chosen.
            var ticketNetTotal = serviceCharge.IgnoreTicketDiscounts ? serviceChargeTableWithNoDiscounts.GetNetAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero) - serviceChargeTableWithNoDiscounts.GetSurchargeAmount(decimal.Zero) : ticketTaxTable.GetNetAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero) - ticketTaxTable.GetSurchargeAmount(decimal.Zero);
            var ticketGrossTotal = (serviceCharge.IgnoreTicketDiscounts ? serviceChargeTableWithNoDiscounts.GetGrossAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero) : ticketTaxTable.GetGrossAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
            // Example: if ApplyTo is VatNotIncluded, the net less surcharge is 121.00 and the rate
            // is 0.10, the charge is 12.10. Otherwise, with a gross of 100.00 it is 10.00. The
            // result is rounded to 2 decimals.
            var baseAmount = serviceCharge.ApplyTo == TicketType.VatNotIncluded ? ticketNetTotal : ticketGrossTotal;
            return Math.Round(baseAmount * serviceCharge.Rate, 2);
        }
        // Este método es una copia de Ticket.GetTaxAmount(int taxId) pero incluyendo el Service Charge
        private TaxAmount GetTaxAmount(int taxId) {
            // For each tax id, the rate comes from the ticket's lines when it is non-zero and from
            // the service charge otherwise, while gross, surcharge and net are summed. Example:
            // lines with VAT 10% and gross 100, plus a service charge at 10% with gross 10, give
            // rate 10% and gross 110.
            TaxAmount normalTaxAmount = CreateTable().GetTaxAmountFor(taxId);
            TaxAmount serviceChargeTaxAmount = CreateServiceChargeTaxTable(CreateTable()).GetTaxAmountFor(taxId);
            return new TaxAmount
                (
                normalTaxAmount.VatRate != decimal.Zero ? normalTaxAmount.VatRate : serviceChargeTaxAmount.VatRate, 
                normalTaxAmount.SurchargeRate != decimal.Zero ? normalTaxAmount.SurchargeRate : serviceChargeTaxAmount.SurchargeRate,
                normalTaxAmount.Gross + serviceChargeTaxAmount.Gross,
                normalTaxAmount.Surcharge + serviceChargeTaxAmount.Surcharge, 
                normalTaxAmount.Net + serviceChargeTaxAmount.Net
            );
        }
        public override TaxAmount Tax1 { get { return GetTaxAmount(1); } }
        public override TaxAmount Tax2 { get { return GetTaxAmount(2); } }
        public override TaxAmount Tax3 { get { return GetTaxAmount(3); } }
        public override TaxAmount Tax4 { get { return GetTaxAmount(4); } }
        public override TaxAmount Tax5 { get { return GetTaxAmount(5); } }
        public override TaxAmount Tax6 { get { return GetTaxAmount(6); } }
        public override TaxAmount Tax7 { get { return GetTaxAmount(7); } }
        public override TaxAmount Tax8 { get { return GetTaxAmount(8); } }
        public override TaxAmount Tax9 { get { return GetTaxAmount(9); } }
        public override TaxAmount Tax10 { get { return GetTaxAmount(10); } }
        public override TaxAmount ServiceCharge {
            get {
                var serviceCharge = ticket.AppliedServiceCharge;
                var taxAmount = CreateServiceChargeTaxTable(CreateTable());
                var gross = taxAmount.GetGrossAmount(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);
				var surcharge = taxAmount.GetSurchargeAmount(decimal.Zero);
                var tax = taxAmount.GetTaxAmount(decimal.Zero);
                var net = gross + tax + surcharge;
                // The service charge is reported with its own VAT and surcharge rates, and its net
                // is recomputed as gross plus tax plus surcharge.
                return new TaxAmount(serviceCharge.VatRate, serviceCharge.SurchargeRate, gross, surcharge, net);
            }
        }
        //Este método replica la lógica de cálculos del service charge de Ticket, pero a partir del taxTable dado, lo que me permite calcular preliminarmente el service charge con el taxTable del lineItem.
        private TaxTable CreateServiceChargeTaxTable(TaxTable ticketTaxTable) {
            var serviceCharge = ticket.AppliedServiceCharge;
            // With a zero rate an empty table is returned, so every service-charge amount reads as
            // zero.
            if (serviceCharge.Rate == decimal.Zero) { return new TaxTable(false, false, 2); }
            var surchargeTax = new TaxTable(false, ticket.ApplySurcharge);
            var amount = GetServiceChargeAmount(ticketTaxTable);
            // The whole service charge goes into the table as one entry under its VatId, with its
            // VAT and surcharge rates applied to the rounded amount.
            surchargeTax.Accumulate(serviceCharge.VatId, serviceCharge.VatRate, serviceCharge.SurchargeRate, amount, 1, 0, 0);
            surchargeTax.ApplyDiscounts(decimal.Zero, decimal.Zero);
            return surchargeTax;
        }
    }
}
