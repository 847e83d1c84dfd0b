/*
 * Builds a print-ready snapshot of an invoices report from a summary DTO and a list of invoices.
 * The report constructor copies the period, totals, counts and filters from the summary, then
 * turns each invoice into a row holding its combined serial number, amounts and a localized type
 * label. Every property has a private setter and is set only in a constructor. Both classes give
 * value equality, and the report's Equals passes its rows to StrictEquals, which can reach the row
 * type's own Equals.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Services
{
	/// <summary>
	/// Copies totals from the summary and sorts invoices by series, then number, so equal inputs
	/// always give the same order.
	/// </summary>
	public class InvoicesReportPrintData
	{
		/// <summary>
		/// The summary must be non-null because its members are read directly; a null invoices
		/// array makes the LINQ call throw.
		/// </summary>
		public InvoicesReportPrintData(InvoiceInListDTO[] invoices, InvoicesSummaryDTO summary)
		{
			FromBusinessDay = summary.FromBusinessDay;
			ToBusinessDay = summary.ToBusinessDay;

			TotalGrossAmount = summary.TotalGrossAmount;
			TotalNetAmount = summary.TotalNetAmount;
			TotalTaxAmount = summary.TotalTaxAmount;
			TotalSurchargeAmount = summary.TotalSurchargeAmount;

			StandardInvoiceCount = summary.StandardInvoicesCount;
			BasicInvoiceCount = summary.BasicInvoicesCount;
			BasicRefundCount = summary.BasicRefundCount;
			StandardRefundCount = summary.StandardRefundCount;

			// This is the summary's own array instance, so later changes to it show through this
			// property.
			AppliedFilters = summary.Descriptions;

			// The summary's ticket flag is copied as is, and Invoices is filled whether or not it
			// is set.
			IncludeInvoices = summary.IncludeSummaryTickets;

			// OrderBy is stable, so invoices with the same series and number keep their input
			// order. ToArray runs the projection now, so one invoice with an unsupported type
			// makes this constructor throw.
			Invoices = invoices
				.OrderBy(x => x.Serie)
				.ThenBy(x => x.Number)
				.Select(t => new InvoiceInInvoicesReportPrintData(t)).ToArray();
		}

		public bool IncludeInvoices { get; private set; }
		public DateTime FromBusinessDay { get; private set; }
		public DateTime ToBusinessDay { get; private set; }
		public decimal TotalGrossAmount { get; private set; }
		public decimal TotalNetAmount { get; private set; }
		public decimal TotalTaxAmount { get; private set; }
		public decimal TotalSurchargeAmount { get; private set; }
		public int StandardInvoiceCount { get; private set; }
		public int BasicInvoiceCount { get; private set; }
		public int BasicRefundCount { get; private set; }
		public int StandardRefundCount { get; private set; }
		public string[] AppliedFilters { get; private set; }
		public InvoiceInInvoicesReportPrintData[] Invoices { get; private set; }

		/// <summary>
		/// All totals and counts are compared here, along with the filters and invoices.
		/// </summary>
		public bool Equals(InvoicesReportPrintData obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Decimal == compares values, so totals of 1.0 and 1.00 count as equal.
			return obj.IncludeInvoices.Equals(IncludeInvoices) &&
				obj.FromBusinessDay.Equals(FromBusinessDay) &&
				obj.ToBusinessDay.Equals(ToBusinessDay) &&
				obj.TotalGrossAmount == TotalGrossAmount &&
				obj.TotalNetAmount == TotalNetAmount &&
				obj.TotalTaxAmount == TotalTaxAmount &&
				obj.TotalSurchargeAmount == TotalSurchargeAmount &&
				obj.StandardInvoiceCount == StandardInvoiceCount &&
				obj.BasicInvoiceCount == BasicInvoiceCount &&
				obj.BasicRefundCount == BasicRefundCount &&
				obj.StandardRefundCount == StandardRefundCount &&
				obj.AppliedFilters.StrictEquals(AppliedFilters) &&
				obj.Invoices.StrictEquals(Invoices);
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

			// Exact type match, so a subclass instance is never equal to this type.
			if (obj.GetType() != typeof(InvoicesReportPrintData))
			{
				return false;
			}

			return Equals((InvoicesReportPrintData)obj);
		}

		/// <summary>
		/// Mixes in the fields that Equals compares, so two reports that Equals treats as equal
		/// hash the same.
		/// </summary>
		public override int GetHashCode()
		{
			// Unchecked lets the multiply-and-xor steps wrap on overflow instead of throwing in a
			// checked build.
			unchecked
			{
				int result = IncludeInvoices.GetHashCode();
				result = (result * 397) ^ FromBusinessDay.GetHashCode();
				result = (result * 397) ^ ToBusinessDay.GetHashCode();
				// The tax and surcharge totals are not mixed in, so reports that differ only there
				// share a hash and Equals has to tell them apart.
				result = (result * 397) ^ TotalGrossAmount.GetHashCode();
				result = (result * 397) ^ TotalNetAmount.GetHashCode();
				result = (result * 397) ^ StandardInvoiceCount;
				result = (result * 397) ^ BasicInvoiceCount;
				result = (result * 397) ^ BasicRefundCount;
				result = (result * 397) ^ StandardRefundCount;
				// Arrays are hashed by their elements, so equal arrays with different instances hash
				// the same.
				result = (result * 397) ^ (AppliedFilters != null ? AppliedFilters.Aggregate(0, (h, s) => h + (s != null ? s.GetHashCode() : 0)) : 0);
				// Summing element hashes ignores order; for example, arrays [a, b] and [b, a] hash
				// the same.
				result = (result * 397) ^ (Invoices != null ? Invoices.Aggregate(0, (h, i) => h + (i != null ? i.GetHashCode() : 0)) : 0);
				return result;
			}
		}
	}

	public class InvoiceInInvoicesReportPrintData
	{
		/// <summary>
		/// Only the series, number, both amounts and the type label are kept from the DTO.
		/// </summary>
		public InvoiceInInvoicesReportPrintData(InvoiceInListDTO invoice)
		{
			// Example: series "A" and number 12 give "A-12".
			FullSerialNumber = string.Format("{0}-{1}", invoice.Serie, invoice.Number);
			NetAmount = invoice.NetAmount;
			GrossAmount = invoice.GrossAmount;
			Type = GetTypeDescription(invoice.Type);
		}

		/// <summary>
		/// Only the four invoice and refund types are allowed; any other document type throws.
		/// </summary>
		private string GetTypeDescription(DocumentType type)
		{
			// Each label is read from Localize at construction, so the stored text follows the
			// culture active at that moment.
			switch (type)
			{
				case DocumentType.BasicInvoice:
					return Localize.Text(Res.Doc.ESCPOS_TYPE_BASIC_INVOICE_L10);
				case DocumentType.StandardInvoice:
					return Localize.Text(Res.Doc.ESCPOS_TYPE_STANDARD_INVOICE_L10);
				case DocumentType.BasicRefund:
					return Localize.Text(Res.Doc.ESCPOS_TYPE_BASIC_REFUND_L10);
				case DocumentType.StandardRefund:
					return Localize.Text(Res.Doc.ESCPOS_TYPE_STANDARD_REFUND_L10);
				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}

		public string FullSerialNumber { get; private set; }
		public decimal GrossAmount { get; private set; }
		public decimal NetAmount { get; private set; }
		public string Type { get; private set; }

		public bool Equals(InvoiceInInvoicesReportPrintData other)
		{
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			// The static object.Equals treats two null strings as equal and one null as unequal,
			// so null serials or types are safe to compare.
			return Equals(other.FullSerialNumber, FullSerialNumber) && other.GrossAmount == GrossAmount
				&& other.NetAmount == NetAmount && Equals(other.Type, Type);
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
			// Exact type match, so a subclass instance is never equal to this type.
			if (obj.GetType() != typeof(InvoiceInInvoicesReportPrintData))
			{
				return false;
			}
			return Equals((InvoiceInInvoicesReportPrintData)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// A null serial number hashes as 0, matching how Equals treats two null values as
				// equal.
				int result = (FullSerialNumber != null ? FullSerialNumber.GetHashCode() : 0);
				result = (result * 397) ^ GrossAmount.GetHashCode();
				result = (result * 397) ^ NetAmount.GetHashCode();
				result = (result * 397) ^ (Type != null ? Type.GetHashCode() : 0);
				return result;
			}
		}
	}
}
