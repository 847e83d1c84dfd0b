/*
 * Holds a unit value together with integer level counts. Each amount is the unit value times a
 * count. For example, value 0.50 with ChangeLevel 10 and CollectionLevel 4 gives ChangeAmount
 * 5.00, CollectionAmount 2.00, TotalLevel 14 and TotalAmount 7.00. MinLevel and MaxLevel are only
 * stored here and take no part in any result.
 */
namespace CALVILIO.POS.Infrastructure.CashControl {
	public class CashStatus {
		public CashStatus(decimal value, int minLevel, int maxLevel, int changeLevel, int collectionLevel) {
			this.Value = value;
			this.MinLevel = minLevel;
			this.MaxLevel = maxLevel;
			this.ChangeLevel = changeLevel;
			this.CollectionLevel = collectionLevel;
		}

		public decimal Value { get; private set; }

		public int MinLevel { get; private set; }

		public int MaxLevel { get; private set; }

		public int ChangeLevel { get; private set; }

		public decimal ChangeAmount { get { return this.Value * this.ChangeLevel; } }

		public int CollectionLevel { get; private set; }

		public decimal CollectionAmount { get { return this.Value * this.CollectionLevel; } }

		public int TotalLevel { get { return this.ChangeLevel + this.CollectionLevel; } }

		public decimal TotalAmount { get { return this.ChangeAmount + this.CollectionAmount; } }
	}
}
