/*
 * Passes saves, lookups and listing of payment methods straight to a logical-deletion repository,
 * but guards deletion so that the payment method with Id 1 is refused.
 */
namespace CALVILIO.POS.Persistence.Repositories
{
	using CALVILIO.POS.Common.Exceptions;
	using CALVILIO.POS.Common.Localization;
	using CALVILIO.POS.Domain.Repositories;
	using CALVILIO.POS.Domain.Restaurant;
    using System.Collections.Generic;

    public class NHPaymentMethodRepository : IPaymentMethodRepository
	{
		private readonly NHLogicalDeletionRepository<PaymentMethod> innerRepository = new NHLogicalDeletionRepository<PaymentMethod>();

		#region IRepository Members

		public void Save(PaymentMethod entity)
		{
			this.innerRepository.Save(entity);
		}

		public PaymentMethod FindById(int id)
		{
			return this.innerRepository.FindById(id);
		}

		public IList<PaymentMethod> FindAll()
		{
			return innerRepository.FindAll();
		}

		public virtual void Delete(PaymentMethod entity)
		{
			// Id 1 is checked before the inner repository is reached. That row is left untouched,
			// and the caller gets a localized DomainException instead.
			if (entity.Id == 1)
				throw new DomainException(Localize.Text(Res.Msg.MSG_PAYMENT_CANNOT_BE_DELETED));
			innerRepository.Delete(entity);
		}

		#endregion
	}
}
