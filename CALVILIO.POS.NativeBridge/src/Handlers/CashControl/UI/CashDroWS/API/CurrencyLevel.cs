/*
 * Models the stock of one currency denomination as counts in a cassette and a recycler, and
 * derives money amounts from those counts. The extension methods add these amounts across a set of
 * levels.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API
{
	public class CurrencyLevel
	{
		public CurrencyLevel()
		{
			this.Denomination = decimal.Zero;
			this.CassetteLevel = 0;
			this.RecyclerLevel = 0;
			this.Status = CurrencyLevel.LevelStatus.OK;
			this.MinLevel = 0;
			this.MaxLevel = 0;
		}

		public decimal Denomination { get; set; }

		public int CassetteLevel { get; set; }

		public int RecyclerLevel { get; set; }

		public int MinLevel { get; set; }

		public int MaxLevel { get; set; }

		/// <summary>
		/// The constructor does not set this, so it starts at 0, and it takes no part in any
		/// derived amount.
		/// </summary>
		public int DepositLevel { get; set; }

		public CurrencyLevel.LevelStatus Status { get; set; }

		public int TotalQuantity
		{
			get
			{
				// These are counts, not money: 3 in the cassette and 4 in the recycler give 7, and
				// with Denomination 20 TotalAmount is 140.
				return this.CassetteLevel + this.RecyclerLevel;
			}
		}

		public decimal TotalAmount
		{
			get
			{
				return (decimal)this.TotalQuantity * this.Denomination;
			}
		}

		public decimal RecyclerAmount
		{
			get
			{
				return (decimal)this.RecyclerLevel * this.Denomination;
			}
		}

		public decimal CassetteAmount
		{
			get
			{
				return (decimal)this.CassetteLevel * this.Denomination;
			}
		}

		public bool IsCoin
		{
			get
			{
				return !this.IsBill;
			}
		}

		public bool IsBill
		{
			get
			{
				return CurrencyLevel.IsDenominationBill(this.Denomination);
			}
		}

		/// <summary>
		/// Any denomination of 5 or more counts as a bill and anything below as a coin; for
		/// example, 2 is a coin, while 5 and 10 are bills.
		/// </summary>
		public static bool IsDenominationBill(decimal denomination)
		{
			return denomination >= 5m;
		}

		/// <summary>
		/// OK is -1, so Critical through OverMax take 0 to 3, and Empty is set to 5, which leaves 4
		/// unused.
		/// </summary>
		public enum LevelStatus
		{
			OK = -1,
			Critical,
			Disabled,
			UnderMin,
			OverMax,
			Empty = 5
		}
	}

	public static class Extensions
	{
		public static decimal GetTotalBillsAmount(this IEnumerable<CurrencyLevel> levels)
		{
			return (from x in levels
					where x.IsBill
					select x).Sum((CurrencyLevel x) => x.TotalAmount);
		}

		public static decimal GetTotalCoinsAmount(this IEnumerable<CurrencyLevel> levels)
		{
			return (from x in levels
					where x.IsCoin
					select x).Sum((CurrencyLevel x) => x.TotalAmount);
		}

		public static decimal GetTotalRecyclerAmount(this IEnumerable<CurrencyLevel> levels)
		{
			return levels.Sum((CurrencyLevel x) => x.RecyclerAmount);
		}

		public static decimal GetTotalCassetteAmount(this IEnumerable<CurrencyLevel> levels)
		{
			return levels.Sum((CurrencyLevel x) => x.CassetteAmount);
		}

		public static decimal GetTotalAmount(this IEnumerable<CurrencyLevel> levels)
		{
			return levels.Sum((CurrencyLevel x) => x.TotalAmount);
		}
	}
}
