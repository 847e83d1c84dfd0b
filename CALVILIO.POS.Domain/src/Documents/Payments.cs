/*
 * Holds a document's payments in a set and derives totals from them on every read, with nothing
 * cached. Freeze stamps a date once. After that, Add, Clear and RemovePayment throw
 * FrozenPaymentsException, while enumeration, the totals and RemoveCardTransactions keep working.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Domain.Documents
{
	public class Payments : IEnumerable<DocumentPayment>
	{
		/// <summary>
		/// A HashSet, so adding a payment that equals one already held leaves the set unchanged.
		/// </summary>
		private readonly ISet<DocumentPayment> items;
		
		private DateTime? frozenDate;

		public Payments()
		{
			this.items = new HashSet<DocumentPayment>();
			this.frozenDate = null;
		}

		private decimal PaidAmount
		{
			get { return this.items.Sum(x => x.PaidAmount); }
		}

		public virtual decimal Amount
		{
			// Net amount actually kept: for example, paid 50 with change 7.5 gives 42.5.
			get { return this.PaidAmount - this.ChangeAmount; }
		}

		public virtual decimal TipAmount
		{
			get { return this.Tips.Sum(x => x.Amount); }
		}

		public virtual decimal ChangeAmount
		{
			get { return this.items.Sum(x => x.ChangeAmount); }
		}

		public virtual DateTime? FrozenDate
		{
			get { return this.frozenDate; }
		}

		public virtual bool IsFrozen
		{
			get { return this.frozenDate.HasValue; }
		}

		public void RemoveCardTransactions()
		{
			this.items.ToList().ForEach(payment => payment.RemoveCardTransaction());
		}

		public virtual void Add(DocumentPayment[] payments)
		{
			this.ThrowIfFrozen();
			this.items.AddAll(payments);
		}

		public virtual void Clear()
		{
			this.ThrowIfFrozen();
			this.items.Clear();
		}

		public virtual void RemovePayment(DocumentPayment payment)
		{
			this.ThrowIfFrozen();
			this.items.Remove(payment);
		}

		public void Freeze(DateTime date)
		{
			// Freezing twice fails this check, so the first date given is the one kept.
			Check.Require(!this.IsFrozen, "Si los pagos ya están frozen, no deberíamos haber llegado a llamar a esto");
			this.frozenDate = date;
		}
		
		private void ThrowIfFrozen()
		{
			if (this.IsFrozen) throw new FrozenPaymentsException();
		}

		public IEnumerator<DocumentPayment> GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		/// <summary>
		/// Builds new TipPayment objects on each access, one per payment with a nonzero tip,
		/// copying that payment's pos, date, method, tip and card transaction.
		/// </summary>
		public TipPayment[] Tips
		{
			get
			{
				return this.items
					.Where(p => p.TipAmount != decimal.Zero)
					.Select(p => new TipPayment(p.Pos, p.Date, p.Method, p.TipAmount, p.CardTransaction))
					.ToArray();
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
