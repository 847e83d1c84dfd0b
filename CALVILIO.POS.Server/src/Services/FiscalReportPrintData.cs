/*
 * Builds the data for a printed daily fiscal summary from a flat list of per-invoice, per-VAT-rate
 * summary rows. The constructor first gives each distinct VAT rate a letter group, then groups the
 * rows by business day and, inside each day, by series, into nested Day, Serie, TaxAmount and
 * TaxInInvoice objects. A rate that carries a surcharge also produces a second tax line whose
 * group is the letter plus 'R'. A grand Total day is then summed from the per-day results, and
 * only base groups (one-letter names) add to gross and net totals, so that surcharge lines do not
 * count the same base twice.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Reporting.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Services
{
    public class FiscalReportPrintData
    {
        public FiscalReportPrintData(
            DailyFiscalSummaryReportDTO report,
            bool printTickets)
        {
            Check.Require(report.Summaries != null,
                "El resumen del informe no puede ser nulo.");

            From = report.From;
            To = report.To;
            PrintTickets = printTickets;
            // The letter map must exist before Days is built, because the lambda passed to
            // Day.From looks rates up in it.
            taxGroups = GetTaxGroupNames(report.Summaries);

            CompanyDescription = report.CompanyDescription;
            CompanyDetails = report.CompanyDetails;

            // Each day group is non-empty, so the First() calls inside Day.From have a row to
            // read; days come out in ascending date order.
            Days = (from x in report.Summaries.GroupBy(s => s.BusinessDay)
                    select Day.From(x.ToList(), vatRate => taxGroups[vatRate])
                   ).OrderBy(x => x.BusinessDay).ToArray();

            // The total is summed from the already built days, so it carries DateTime.MinValue as
            // its business day.
            Total = Day.SumAll(Days);
        }

        readonly Dictionary<decimal, string> taxGroups;

        public string CompanyDescription { get; private set; }

        public string CompanyDetails { get; private set; }

        public DateTime From { get; private set; }

        public DateTime To { get; private set; }

        public bool PrintTickets { get; private set; }

        public Day[] Days { get; private set; }

        public Day Total { get; private set; }

        /// <summary>
        /// Evaluated on every read, so two reads during one print can differ.
        /// </summary>
        public DateTime PrintDate => SystemTime.NowTruncToSeconds();

        /// <summary>
        /// A grand total only adds information when the report spans more than one business day.
        /// </summary>
        public bool PrintTotal => Days.Length > 1;

        private static Dictionary<decimal, string> GetTaxGroupNames(
            IEnumerable<DailyFiscalSummaryDTO> summaries)
        {
            // Letters are handed out in queue order, so at most 26 distinct rates can be named; a
            // 27th makes Dequeue throw.
            var groupNames = new Queue<char>("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray());

            // Rates are sorted before letters are dequeued, so the lowest rate gets A: rates 0.04,
            // 0.10 and 0.21 map to A, B and C.
            return (from x in summaries.Select(x => x.VatRate).Distinct()
                    orderby x
                    select x
                   ).ToDictionary(x => x, x => groupNames.Dequeue().ToString());
        }

        /// <summary>
        /// One business day of a report, or the grand total across days when built by SumAll.
        /// </summary>
        public class Day
        {
            public static Day From(
                IEnumerable<DailyFiscalSummaryDTO> summaries,
                Func<decimal, string> getVatGroup)
            {
                // Every row must share the first row's day; an empty sequence would throw on
                // First() in the constructor call below.
                Check.Require(summaries.All(x => x.BusinessDay == summaries.First().BusinessDay),
                    "Todos deberían ser del mismo día");

                var series = (from serieSummaries in summaries.GroupBy(x => x.Serie)
                              select Serie.From(serieSummaries.ToList(), getVatGroup)
                             ).OrderBy(x => x.Name).ToArray();

                // Series taxes are regrouped by group name, so "A" and "AR" stay separate lines
                // and each is summed across series.
                var taxes = (from x in series.SelectMany(x => x.Taxes).GroupBy(x => x.Group)
                             select TaxAmount.SumGroup(x)
                            ).OrderBy(x => x.Group).ToArray();

                return new Day(
                    summaries.First().BusinessDay,
                    series,
                    taxes,
                    TaxAmount.SumAll(summaries));
            }

            /// <summary>
            /// Merges days series by series, so a series present on several days becomes one Serie
            /// whose range spans all of them.
            /// </summary>
            public static Day SumAll(IEnumerable<Day> days)
            {
                var series = (from x in days.SelectMany(x => x.Series).GroupBy(x => x.Name)
                              select Serie.Sum(x)
                             ).OrderBy(x => x.Name).ToArray();

                var taxes = (from x in series.SelectMany(x => x.Taxes).GroupBy(x => x.Group)
                             select TaxAmount.SumGroup(x)
                            ).OrderBy(x => x.Group).ToArray();

                // Unlike From, the total here is derived from the merged tax lines through the
                // filtering SumAll overload.
                return new Day(DateTime.MinValue, series, taxes, TaxAmount.SumAll(taxes));
            }

            private Day(
                DateTime businessDay,
                Serie[] series,
                TaxAmount[] taxes,
                TaxAmount totalTax)
            {
                BusinessDay = businessDay;
                Series = series;
                Taxes = taxes;
                TotalTax = totalTax;
            }

            public DateTime BusinessDay { get; set; }

            public Serie[] Series { get; set; }

            public TaxAmount[] Taxes { get; set; }

            public TaxAmount TotalTax { get; set; }

            public bool PrintTotal => Series.Length > 1;

            public decimal NetAmount => TotalTax.Net;
        }

        /// <summary>
        /// One invoice series within a day (or across days after Sum), with its number range,
        /// per-invoice lines and per-group totals.
        /// </summary>
        public class Serie
        {
            public static Serie From(
                IEnumerable<DailyFiscalSummaryDTO> summaries,
                Func<decimal, string> getVatGroup)
            {
                Check.Require(summaries.All(x => x.Serie == summaries.First().Serie),
                    "Todos deben ser de la misma serie");

                Check.Require(summaries.All(x => x.BusinessDay == summaries.First().BusinessDay),
                    "Todos deben ser del mismo día");

                // Each rate yields one base line and, if any row has a surcharge, an 'R' line, so
                // one rate can produce two entries.
                var taxes = (from sameTax in summaries.GroupBy(x => x.VatRate)
                             from tax in TaxAmount.FromRate(getVatGroup(sameTax.Key), sameTax)
                             select tax
                            ).OrderBy(x => x.Group).ToArray();

                // Rows are grouped by series and number so that each invoice's lines come out
                // together, sorted by invoice number and then group.
                var taxesInInvoice = summaries
                    .GroupBy(x => new { x.Serie, x.Number })
                    .SelectMany(invoice => TaxInInvoice.FromSingleInvoice(invoice, getVatGroup))
                    .OrderBy(x => x.Number)
                    .ThenBy(x => x.Group)
                    .ToArray();

                // First and Last are the lowest and highest invoice numbers; Count is the number
                // of distinct numbers, so gaps in numbering make Count smaller than Last - First +
                // 1.
                return new Serie(
                    summaries.First().Serie,
                    summaries.Min(x => x.Number),
                    summaries.Max(x => x.Number),
                    summaries.Select(x => x.Number).Distinct().Count(),
                    taxesInInvoice,
                    taxes,
                    TaxAmount.SumAll(taxes));
            }

            /// <summary>
            /// Merges the same series from different days; Count is added up per day, not recounted
            /// as distinct numbers.
            /// </summary>
            public static Serie Sum(IEnumerable<Serie> series)
            {
                Check.Require(series.All(x => x.Name == series.First().Name),
                    "Todos los datos deberían ser de la misma serie (aunque puedan ser de distintos días)");

                var taxes = (from x in series.SelectMany(x => x.Taxes).GroupBy(x => x.Group)
                             select TaxAmount.SumGroup(x.ToList())
                            ).OrderBy(x => x.Group).ToArray();

                return new Serie(
                        series.First().Name,
                        series.Min(x => x.First),
                        series.Max(x => x.Last),
                        series.Sum(x => x.Count),
                        (from x in series.SelectMany(x => x.TaxesInInvoice)
                         orderby x.Number, x.Group
                         select x
                        ).ToArray(),
                        taxes,
                        TaxAmount.SumAll(taxes));
            }

            private Serie(
                string name,
                int first,
                int last,
                int count,
                TaxInInvoice[] taxesInInvoice,
                TaxAmount[] taxes,
                TaxAmount totalTaxes)
            {
                Name = name;
                First = first;
                Last = last;
                Count = count;
                TaxesInInvoice = taxesInInvoice;
                Taxes = taxes;
                TotalTax = totalTaxes;
            }

            public string Name { get; private set; }

            public int First { get; private set; }

            public int Last { get; private set; }

            public int Count { get; private set; }

            public TaxInInvoice[] TaxesInInvoice { get; private set; }

            public TaxAmount[] Taxes { get; private set; }

            public TaxAmount TotalTax { get; private set; }

            /// <summary>
            /// Only base-group lines are summed; surcharge lines repeat the invoice's net, so
            /// adding them would count it twice.
            /// </summary>
            public decimal NetAmount => TaxesInInvoice.Where(x => x.Group.Length < 2).Sum(x => x.Net);
        }

        /// <summary>
        /// One tax line: group name, rate as a percentage, taxable base (gross), tax and resulting
        /// net.
        /// </summary>
        public class TaxAmount
        {
            /// <summary>
            /// Totals raw rows with no group or percentage; surcharge is folded into tax.
            /// </summary>
            public static TaxAmount SumAll(IEnumerable<DailyFiscalSummaryDTO> summaries)
            {
                return new TaxAmount(
                    group: "",
                    percentage: 0,
                    gross: summaries.Sum(x => x.GrossAmount),
                    tax: summaries.Sum(x => x.TaxAmount + x.SurchargeAmount),
                    net: summaries.Sum(x => x.NetAmount));
            }

            /// <summary>
            /// Gross is taken from base groups only, because an 'R' line repeats the base of its
            /// rate, while tax adds every line. Example: A gross 100 tax 21 and AR gross 100 tax
            /// 5.2 give gross 100, tax 26.2, net 126.2.
            /// </summary>
            public static TaxAmount SumAll(IEnumerable<TaxAmount> taxes)
            {
                IEnumerable<TaxAmount> taxesWithoutR = (from x in taxes
                                                        where x.Group.Length < 2
                                                        select x);

                return new TaxAmount(
                    group: "",
                    percentage: 0,
                    gross: taxesWithoutR.Sum(x => x.Gross),
                    tax: taxes.Sum(x => x.Tax),
                    net: taxesWithoutR.Sum(x => x.Gross) + taxes.Sum(x => x.Tax));
            }

            /// <summary>
            /// All lines must share a group; the percentage is taken from the first, and the
            /// amounts are added.
            /// </summary>
            public static TaxAmount SumGroup(IEnumerable<TaxAmount> taxes)
            {
                Check.Require(taxes.All(x => x.Group == taxes.First().Group),
                    "No se pueden sumar impuestos de distintos grupos");

                return new TaxAmount(
                    group: taxes.First().Group,
                    percentage: taxes.First().Percentage,
                    gross: taxes.Sum(x => x.Gross),
                    tax: taxes.Sum(x => x.Tax),
                    net: taxes.Sum(x => x.Net));
            }

            /// <summary>
            /// As an iterator, the checks and sums here run only when the result is enumerated.
            /// </summary>
            public static IEnumerable<TaxAmount> FromRate(
                string groupName,
                IEnumerable<DailyFiscalSummaryDTO> summaries)
            {
                Check.Require(summaries.All(x => x.VatRate == summaries.First().VatRate),
                    "Todos deberían ser del mismo tipo de impuesto");

                // An empty group yields nothing rather than failing on First() below.
                if (!summaries.Any())
                    yield break;

                var vatRate = summaries.First().VatRate;
                // The surcharge rate is read from the first row only, so all rows of one VAT rate
                // are taken to share it.
                var surchargeRate = summaries.First().SurchargeRate;

                yield return new TaxAmount(
                    groupName,
                    percentage: vatRate * 100,
                    gross: summaries.Sum(x => x.GrossAmount),
                    tax: summaries.Sum(x => x.TaxAmount),
                    net: summaries.Sum(x => x.NetAmount) - summaries.Sum(x => x.SurchargeAmount));

                // Only rows with a non-zero surcharge feed the 'R' line; continuing the example,
                // AR has gross 100, tax 5.2, net 105.2.
                var withSurcharge = summaries.Where(x => x.SurchargeAmount != 0);
                if (!withSurcharge.Any())
                    yield break;

                yield return new TaxAmount(
                    groupName + 'R',
                    percentage: surchargeRate * 100,
                    gross: withSurcharge.Sum(x => x.GrossAmount),
                    tax: withSurcharge.Sum(x => x.SurchargeAmount),
                    net: withSurcharge.Sum(x => x.GrossAmount + x.SurchargeAmount));
            }

            private TaxAmount(string group, decimal percentage, decimal gross, decimal tax, decimal net)
            {
                Group = group;
                Percentage = percentage;
                Gross = gross;
                Tax = tax;
                Net = net;
            }

            public string Group { get; private set; }

            public decimal Percentage { get; private set; }

            public decimal Gross { get; private set; }

            public decimal Tax { get; private set; }

            public decimal Net { get; private set; }
        }

        /// <summary>
        /// One tax line of a single invoice, for per-invoice listing.
        /// </summary>
        public class TaxInInvoice
        {
            /// <summary>
            /// Returns one base line per row, ordered by VAT rate, followed by an 'R' line for each
            /// row that has a surcharge; evaluation is deferred.
            /// </summary>
            public static IEnumerable<TaxInInvoice> FromSingleInvoice(
                IEnumerable<DailyFiscalSummaryDTO> oneInvoice,
                Func<decimal, string> getVatGroup)
            {
                // Every row must share the first row's series and number.
                Check.Require(oneInvoice.All(x => x.Serie == oneInvoice.First().Serie &&
                                                  x.Number == oneInvoice.First().Number),
                    "Todos los summaries deberían ser de la misma factura");

                var usualRate = from x in oneInvoice.OrderBy(x => x.VatRate)
                                select new TaxInInvoice(
                                    x.Serie,
                                    x.Number,
                                    getVatGroup(x.VatRate),
                                    x.GrossAmount,
                                    x.TaxAmount,
                                    x.NetAmount);

                // Surcharge lines keep the row's full net amount, unlike the base line in
                // FromRate, so Serie.NetAmount leaves them out.
                var surcharge = from x in oneInvoice.Where(x => x.SurchargeAmount != 0)
                                select new TaxInInvoice(
                                    x.Serie,
                                    x.Number,
                                    getVatGroup(x.VatRate) + 'R',
                                    x.GrossAmount,
                                    x.SurchargeAmount,
                                    x.NetAmount);

                return usualRate.Concat(surcharge);
            }

            private TaxInInvoice(string serie, int number, string group, decimal gross, decimal tax, decimal net)
            {
                Serie = serie;
                Number = number;
                Group = group;
                Gross = gross;
                Tax = tax;
                Net = net;
            }

            public string Serie { get; private set; }

            public int Number { get; private set; }

            public string Group { get; private set; }

            public decimal Gross { get; private set; }

            public decimal Tax { get; private set; }

            public decimal Net { get; private set; }
        }
    }
}
