/*
 * Serves as the NHibernate-backed customer repository. Query methods read
 * UnitOfWork.CurrentSession directly through QueryOver, LINQ, a named query or detached criteria.
 * Save, FindById, FindAll and Delete pass straight to an inner logical-deletion repository, and
 * the card-number lookup hands it its criteria. Most lookups skip customers whose DeletionDate is
 * set, so those rows stay stored but hidden from search. Callers need an active unit of work,
 * since the session is taken from it on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHCustomerRepository : ICustomerRepository
	{
		/// <summary>
		/// One instance is held per repository and shared by every delegating method below.
		/// </summary>
		private readonly NHLogicalDeletionRepository<Customer> innerRepository = new NHLogicalDeletionRepository<Customer>();

		public virtual int GetNextId(Maybe<int> posId)
		{
			// An absent posId is sent as -1 so the named query always receives an integer; what -1
			// selects is up to the query's own definition.
			var paramPosId = posId.GetValueOr(-1);
			return UnitOfWork.CurrentSession.GetNamedQuery("GetNextCustomerId")
			                 .SetParameter("posId", paramPosId)
			                 .UniqueResult<int>();
		}

		public void Save(Customer entity)
		{
			innerRepository.Save(entity);
		}

		public Customer FindById(int id)
		{
			return innerRepository.FindById(id);
		}

		public Customer FindByCIF(string customerCIF)
		{
			// Cif is matched exactly through its property name. When several live customers share
			// it, descending Id order makes the highest Id win, and the full list is loaded before
			// FirstOrDefault picks it.
			return UnitOfWork.CurrentSession.QueryOver<Customer>().Where(Restrictions.Eq("Cif", customerCIF))
			                 .And(x => x.DeletionDate == null).OrderBy(x => x.Id).Desc.List().FirstOrDefault();
		}

		public Customer[] FindByText(string text, int? posId, int? maxResults, int? filterByCustomerTypeId)
		{
			// These nulls serve only as join aliases; QueryOver reads the lambda expressions, not
			// the variables' values.
			PosGroup posGroup = null;
			CustomerType type = null;
			// Customers flagged as requiring an identification card are left out unless the flag
			// is null or false. The text must appear case-insensitively anywhere in at least one
			// listed field, including the joined type name.
			var customers = UnitOfWork.CurrentSession.QueryOver<Customer>()
				.Left.JoinAlias(x => x.ValidPosGroups, () => posGroup).Left.JoinAlias(x => x.Type, () => type)
				.Where(x => x.DeletionDate == null).Where(Restrictions.On<Customer>(x => x.RequireIdentificationCard).IsNull || Restrictions.Eq("RequireIdentificationCard", false))
				.Where(Restrictions.On<Customer>(x => x.FiscalName).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.BusinessName).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Cif).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.CardNumber).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Email).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.ContactPerson).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.AccountCode).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Telephone).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.Street).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.City).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.Region).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.ZipCode).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => type.Name).IsInsensitiveLike(text, MatchMode.Anywhere));

			if (posId.HasValue)
			{
				// Single fails if no POS has this id. Example: for posId 7 in group 3, customers
				// pass if they are valid for all groups or linked to group 3.
				int posGroupId = UnitOfWork.CurrentSession.Query<PosBase>().Where(x => x.Id == posId.Value).Select(x => x.Group.Id).Single();
				// Where adds to the same QueryOver in place, so the discarded return value loses
				// nothing.
				customers.Where(x => x.ValidForAllPosGroups || posGroup.Id == posGroupId);
			}

			if (filterByCustomerTypeId.HasValue)
			{
				// The single type id is wrapped in an array only to fit IsIn.
				customers.Where(Restrictions.On<Customer>(x => x.Type.Id).IsIn(filterByCustomerTypeId.AsArray()));
			}

			// The left join to ValidPosGroups yields one row per group, so duplicates are
			// collapsed here; the limit is applied after the distinct step, so a page holds up to
			// maxResults distinct customers.
			return customers.TransformUsing(Transformers.DistinctRootEntity)
			                 .OrderBy(x => x.Id).Asc.List<Customer>().Take(maxResults.GetValueOrDefault(int.MaxValue)).ToArray<Customer>();
		}

		public Customer[] FindByIds(int[] ids)
		{
			// Soft-deleted ids are dropped, so the result can be shorter than ids, and its order
			// is not set.
			return UnitOfWork.CurrentSession.QueryOver<Customer>().WhereRestrictionOn(x => x.Id).IsIn(ids)
			                 .And(x => x.DeletionDate == null).TransformUsing(Transformers.DistinctRootEntity).List().ToArray<Customer>();
		}

		public Customer[] FindAllForEmailing()
		{
			// Only live customers whose SendMailing flag is true are returned.
			return UnitOfWork.CurrentSession.QueryOver<Customer>().And(x => x.DeletionDate == null).And(x => x.SendMailing).List()
			                 .ToArray<Customer>();
		}

		public Customer[] FindByOffer(Offer offer)
		{
			// Offers are compared by Id, so any instance carrying the same Id matches.
			return UnitOfWork.CurrentSession.Query<Customer>().Where(x => x.DeletionDate == null)
			                 .Where(x => x.Offers.Any(o => o.Offer.Id == offer.Id)).ToArray<Customer>();
		}

		public Customer[] FindByPriceList(PriceList priceList)
		{
			// The price list is compared as an entity inside the query, and soft-deleted customers
			// are excluded.
			return UnitOfWork.CurrentSession.Query<Customer>().Where(x => x.DeletionDate == null).Where(x => x.PriceList == priceList)
			                 .ToArray<Customer>();
		}

		public Customer FindByPhoneAndEmail(string phone, string email)
		{
			// Both values must be non-empty. Matching is exact on both fields, and the lowest Id
			// wins among duplicates.
			Check.Require(!string.IsNullOrEmpty(phone), "El número de teléfono no puede ser vacío");
			Check.Require(!string.IsNullOrEmpty(email), "El email no puede ser vacío");
			return UnitOfWork.CurrentSession.Query<Customer>().Where(x => x.DeletionDate == null).OrderBy(x => x.Id).Where(x => x.Telephone == phone && x.Email == email).FirstOrDefault();
		}

		public IList<Customer> FindCandidateParentsByText(string text, int? maxResults)
		{
			CustomerType type = null;
			var customers = UnitOfWork.CurrentSession.QueryOver<Customer>()
				.Left.JoinAlias(x => x.Type, () => type)
				.Where(x => x.DeletionDate == null).Where(x => x.ParentCustomer == null)
				.Where(Restrictions.On<Customer>(x => x.FiscalName).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.BusinessName).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Cif).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.CardNumber).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Email).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.ContactPerson).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.AccountCode).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Telephone).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.Street).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.City).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.Region).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => x.Address.ZipCode).IsInsensitiveLike(text, MatchMode.Anywhere)
				       || Restrictions.On<Customer>(x => type.Name).IsInsensitiveLike(text, MatchMode.Anywhere)).TransformUsing(Transformers.DistinctRootEntity);

			// Here Take runs inside the query, before DistinctRootEntity merges rows in memory,
			// unlike FindByText, which limits after the distinct step.
			return customers
			                .OrderBy(x => x.Id).Asc.Take(maxResults.GetValueOrDefault(int.MaxValue)).List<Customer>().ToArray<Customer>();
		}

		public Customer FindByPhone(string phone)
		{
			Check.Require(!string.IsNullOrEmpty(phone), "El teléfono no puede ser vacío");

			// The phone is matched as a substring, so "555" finds any number containing it.
			// Take(1) with ascending Id keeps SingleOrDefault to at most one row, the lowest Id.
			return UnitOfWork.CurrentSession.QueryOver<Customer>().Where(Restrictions.Like("Telephone", "%" + phone + "%"))
			                 .And(x => x.DeletionDate == null).OrderBy(x => x.Id).Asc.Take(1).SingleOrDefault<Customer>();
		}

		public Customer FindByCardNumber(string cardNumber)
		{
			Check.Require(!string.IsNullOrEmpty(cardNumber), "El número de tarjeta no puede ser vacío");
			// An exact card number on a customer with no DeletionDate is required.
			DetachedCriteria criteria = DetachedCriteria.For<Customer>()
				.Add(Restrictions.And(Restrictions.Eq("CardNumber", cardNumber), Restrictions.IsNull("DeletionDate")));

			IList<Customer> customers = innerRepository.FindByCriteria(criteria);
			// No ordering is set, so with several matches the first row returned is used.
			if (customers.Count > 0)
			{
				return customers[0];
			}
			else
			{
				// Null signals no live customer with that card.
				return null;
			}
		}

		public IList<Customer> FindAll()
		{
			return innerRepository.FindAll();
		}

		public void Delete(Customer entity)
		{
			// How the entity is removed is left to the inner repository.
			innerRepository.Delete(entity);
		}
	}
}
