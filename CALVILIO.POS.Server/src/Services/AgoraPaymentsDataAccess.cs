/*
 * Plain data carriers for payment reporting with no logic of their own. They hold one record per
 * payment transaction with raw and final amounts, a dated amount per PSP, and daily sales totals
 * with internal, external and tip parts.
 */
using System;

namespace CALVILIO.POS.Server.Services
{
	public class AgoraPaymentsTransactionFromAdyen
	{
		public string Merchant { get; set; }
		public string Device { get; set; }
		public string PSPReference { get; set; }
		public string OriginalPSPReference { get; set; }
		public string MerchantReference { get; set; }
		public DateTime FirstUpdate { get; set; }
		public DateTime LastUpdate { get; set; }
		public string Status { get; set; }
		public string PaymentMethod { get; set; }
		public long RawAmount { get; set; }
		public decimal FinalAmount { get; set; }
		public string Currency { get; set; }
		public bool Live { get; set; }
	}

	public class AgoraPaymentsTransactionSummaryFromAgora
	{
		public DateTime Date { get; set; }
		public string PSP { get; set; }
		public decimal Amount { get; set; }
	}

	/// <summary>
	/// Nothing here derives Total from Internal, External and Tips, so whoever fills this sets each
	/// value on its own.
	/// </summary>
	public class AgoraPaymentsSalesByDay
	{
		public DateTime Day { get; set; }
		public decimal Total { get; set; }
		public decimal Internal { get; set; }
		public decimal External { get; set; }
		public decimal Tips { get; set; }
	}
}
