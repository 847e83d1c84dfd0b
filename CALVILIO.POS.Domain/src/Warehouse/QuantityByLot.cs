/*
 * Immutable pairing of a purchased lot with a non-zero quantity, compared by value. Two instances
 * are equal when they share the same runtime type, equal lots and equal quantities. The hash code
 * is built from the same two fields, so it stays consistent with Equals.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class QuantityByLot
	{
		private readonly PurchasedLot lot;
		private readonly decimal quantity;

		private QuantityByLot() {}

		public QuantityByLot(PurchasedLot lot, decimal quantity)
		{
			Check.Require(lot != null, "El lote no puede ser nulo");
			// Zero is rejected, but negative quantities are allowed.
			Check.Require(quantity != decimal.Zero, "La cantidad no puede ser 0.");

			this.lot = lot;
			this.quantity = quantity;
		}

		#region Properties

		public PurchasedLot Lot
		{
			get { return lot; }
		}

		public decimal Quantity
		{
			get { return quantity; }
		}

		#endregion

		#region equals / hashcode		

		protected bool Equals(QuantityByLot other)
		{
			return lot.Equals(other.lot) && quantity == other.quantity;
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

			// An exact type match is required, so a subclass instance never equals a base
			// instance, even with the same lot and quantity.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((QuantityByLot)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// unchecked lets the multiplication by 397 wrap around instead of throwing when
				// overflow checking is enabled.
				return (lot.GetHashCode() * 397) ^ quantity.GetHashCode();
			}
		}

		#endregion
	}
}
