    /*
     * Manages document series and answers how far each has been used by scanning the document
     * tables that carry a Serie column. Deletion is allowed only when the highest number found
     * across those tables is 0, which also covers a serie with no documents at all.
     */
    using System;
using System.Linq;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSerieRepository : ISerieRepository
{
	public void Add(Serie serie)
	{
		UnitOfWork.CurrentSession.Save(serie);
	}

	public Serie FindById(int id)
	{
		return UnitOfWork.CurrentSession.Get<Serie>(id);
	}
	
	public IEnumerable<Serie> FindAll()
	{
		return UnitOfWork.CurrentSession.QueryOver<Serie>().List();
	}

	public void Delete(Serie serie)
	{
		// Throws a localized DomainException instead of deleting when CanDelete is false.
		if (!CanDelete(serie))
		{
            throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_SERIE_WITH_DOCUMENTS));
		}
		
		UnitOfWork.CurrentSession.Delete(serie);
	}
	
	/// <summary>
	/// Takes the latest BusinessDay among delivery notes, invoices and sales orders of the serie;
	/// with none, max yields null and the method returns 1 January 1900.
	/// </summary>
	public DateTime GetMaxExistingBusinessDay(string serieName)
	{
		var result = UnitOfWork.CurrentSession.CreateSQLQuery(
				@"
				select max(x.BusinessDay) 
				from (
					select BusinessDay from DeliveryNote where Serie = :serieName
					union all
					select BusinessDay from Invoice where Serie = :serieName
					union all
					select BusinessDay from SalesOrder where Serie = :serieName
				) x")
				.SetParameter("serieName", serieName)
				.UniqueResult<DateTime?>();

		if (!result.HasValue) {
			return new DateTime(1900, 1, 1);
		}

		return result.Value;
	}

	/// <summary>
	/// Scans six document tables on the sales and purchase sides, and coalesce turns the empty case
	/// into 0, so a serie with no documents yields 0.
	/// </summary>
	public int GetMaxExistingNumber(string serieName)
	{
		var result = UnitOfWork.CurrentSession.CreateSQLQuery(
				@"
				select coalesce(max(x.Number), 0) 
				from (
					select Number from DeliveryNote where Serie = :serieName
					union all
					select Number from Invoice where Serie = :serieName
					union all
					select Number from SalesOrder where Serie = :serieName
					union all
					select Number from PurchaseOrder where Serie = :serieName
					union all
					select Number from IncomingDeliveryNote where Serie = :serieName
					union all
					select Number from PurchaseInvoice where Serie = :serieName
				) x")
				.SetParameter("serieName", serieName)
				.UniqueResult<int>();
				
		return result;
	}

	/// <summary>
	/// More than one serie with the same name makes SingleOrDefault throw.
	/// </summary>
	public Serie FindByName(string serieName)
	{
		return UnitOfWork.CurrentSession
		                 .QueryOver<Serie>()
						 .Where(x => x.Name == serieName)
		                 .SingleOrDefault();
	}

	public bool CanDelete(Serie serie)
	{
		return GetMaxExistingNumber(serie.Name) == 0;
	}
}
