/*
 * Applies RegisterInPos to the payments of a sequence through the Each extension.
 */
using System.Collections.Generic;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Documents
{
	public static class PaymentExtensions
	{
		public static void RegisterInPos(this IEnumerable<DocumentPayment> payments)
		{
			payments.Each(p => p.RegisterInPos());
		}
	}
}
