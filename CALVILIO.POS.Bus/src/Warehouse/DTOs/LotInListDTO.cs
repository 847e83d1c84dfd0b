/*
 * Holds one lot row for a list: the lot's id, its product id and name, the lot number, optional
 * packing, expiration and last purchase dates, and its stock. Two instances are equal when all
 * eight properties match. The hash mixes the same eight properties, so equal instances get the
 * same hash.
 */
using System;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class LotInListDTO
	{
		#region Constructor

		public LotInListDTO()
		{
			Id = 0;
			ProductId = 0;
			ProductName = "";
			Number = "";
			PackingDate = null;
			ExpirationDate = null;
			Stock = 0m;
			LastPurchaseDate = null;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public int ProductId { get; set; }
		public string ProductName { get; set; }
		public string Number { get; set; }
		public DateTime? PackingDate { get; set; }
		public DateTime? ExpirationDate { get; set; }
		public decimal Stock { get; set; }
		public DateTime? LastPurchaseDate { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Reached from the object overload after the null and type checks, so other is not null
		/// there. The static string.Equals accepts null on either side. Nullable DateTime.Equals
		/// treats two nulls as equal, and a null against a set date as unequal.
		/// </summary>
		protected bool Equals(LotInListDTO other)
		{
			return
				Id == other.Id &&
				ProductId == other.ProductId &&
				string.Equals(ProductName, other.ProductName) &&
				string.Equals(Number, other.Number) &&
				PackingDate.Equals(other.PackingDate) &&
				ExpirationDate.Equals(other.ExpirationDate) &&
				Stock == other.Stock &&
				LastPurchaseDate.Equals(other.LastPurchaseDate);
		}
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact GetType comparison means an instance of a derived class never equals a
			// base instance, even when every property matches.
			if (obj.GetType() != this.GetType()) return false;

			return Equals((LotInListDTO)obj);
		}
		public override int GetHashCode()
		{
			unchecked
			{
				// Each step multiplies the running hash by 397 and XORs in the next member, and
				// unchecked lets the result wrap instead of throwing. For example, Id 2 and
				// ProductId 5 give (2 * 397) ^ 5 = 794 ^ 5 = 799. Null strings add 0.
				var hashCode = Id;
				hashCode = (hashCode * 397) ^ ProductId;
				hashCode = (hashCode * 397) ^ (ProductName != null ? ProductName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Number != null ? Number.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ PackingDate.GetHashCode();
				hashCode = (hashCode * 397) ^ ExpirationDate.GetHashCode();
				hashCode = (hashCode * 397) ^ Stock.GetHashCode();
				hashCode = (hashCode * 397) ^ LastPurchaseDate.GetHashCode();
				return hashCode;
			}
		}

		#endregion
	}
}
