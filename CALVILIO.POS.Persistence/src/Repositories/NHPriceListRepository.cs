using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary>
	/// Price lists are soft-deleted. A list that live customers or a digital menu use cannot be
	/// deleted.
	/// </summary>
	public class NHPriceListRepository : IPriceListRepository
	{
		private readonly NHLogicalDeletionRepository<PriceList> innerRepository = new NHLogicalDeletionRepository<PriceList>();

		public PriceList FindById(int id)
		{
			return innerRepository.FindById(id);
		}

		public void Save(PriceList priceList)
		{
			innerRepository.Save(priceList);
		}

		public void Delete(PriceList priceList)
		{
			innerRepository.Delete(priceList);
		}

		public IList<PriceList> FindAll()
		{
			return innerRepository.FindAll();
		}

		public bool IsUsedByCustomers(int priceListId)
		{
			return UnitOfWork.CurrentSession.QueryOver<Customer>()
				.Where(x => x.DeletionDate == null)
				.And(Restrictions.Eq("PriceList.Id", priceListId))
				.RowCount() > 0;
		}

		public bool IsUsedByDigitalMenu(int priceListId)
		{
			// A digital menu uses a list as its main list or as either additional list.
			return UnitOfWork.CurrentSession.CreateCriteria<DigitalMenu>()
				.Add(Restrictions.Eq("PriceList.Id", priceListId)
				     || Restrictions.Eq("AdditionalPriceList1.Id", priceListId)
				     || Restrictions.Eq("AdditionalPriceList2.Id", priceListId))
				.SetProjection(Projections.RowCount())
				.UniqueResult<int>() > 0;
		}

		public Maybe<SaleFormatPrice> FindPrice(int priceListId, int saleFormatId)
		{
			// The prices are composite elements of the list's map, keyed by sale format id; they are
			// read as values and set into a SaleFormatPrice by name.
			return UnitOfWork.CurrentSession
				.CreateQuery(@"select price.main as main, price.addin as addin, price.menuItem as menuItem,
price.ReferenceCostPrice as ReferenceCostPrice, price.UpdatedAt as UpdatedAt, price.SpecificVatId as SpecificVatId
from PriceList pl join pl.formatPrices price where pl.Id = :priceListId and index(price) = :saleFormatId")
				.SetParameter("priceListId", priceListId)
				.SetParameter("saleFormatId", saleFormatId)
				.SetResultTransformer(Transformers.AliasToBean<SaleFormatPrice>())
				.List<SaleFormatPrice>()
				.FirstOrDefault()
				.ToMaybe();
		}

		public bool CanDelete(int id)
		{
			return !IsUsedByCustomers(id) && !IsUsedByDigitalMenu(id);
		}
	}
}
