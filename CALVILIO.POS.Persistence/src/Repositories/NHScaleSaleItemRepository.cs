/*
 * Reads and replaces scale sale items, where each scale and ticket pair can have several batches
 * told apart by CreationDate. Both reads keep only the newest batch per pair within the current
 * business day, and UpdateSale swaps a batch by deleting its rows and saving the new items.
 */
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.Stack.Persistence;
using NHibernate.SqlCommand;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.Common.Extensions;
using System.Linq;
using CALVILIO.Common.DBC;
using System;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHScaleSaleItemRepository : IScaleSaleItemRepository {
	/// <summary>
	/// RANK by descending CreationDate gives rank 1 to every row sharing the newest CreationDate of
	/// a pair, so all items of that batch come back. Only rows created since the earliest OpenDate
	/// of close-outs on the open close-out's business day count; with no open close-out the bound
	/// is null and nothing returns.
	/// </summary>
	public IEnumerable<ScaleSaleItem> GetByScaleAndTicket(string scale, string ticket)
	{
		return UnitOfWork.CurrentSession
						 .CreateSQLQuery(@"				
					SELECT {x.*} FROM
					(   
						SELECT *, RANK() OVER (PARTITION by Scale,Ticket ORDER BY CreationDate desc) ranking 
						FROM ScaleSaleItem
						where CreationDate >= (
							-- Mínima fecha de apertura
							select min(OpenDate) 
							from SystemCloseOut sco 
							-- De los SystemCloseOut con la fecha de negocio del actual
							where sco.BusinessDay = (select BusinessDay from SystemCloseOut where CloseDate is null)
						)
					) x
					WHERE x.ranking = 1
					AND Scale = :scale 
					AND Ticket = :ticket")
						 .AddEntity("x", typeof(ScaleSaleItem))
						 .SetParameter("scale", scale)
						 .SetParameter("ticket", ticket)
						 .List<ScaleSaleItem>();
	}
	
	/// <summary>
	/// All items must share Scale, Ticket and CreationDate; existing rows with those values and the
	/// first item's workplace are deleted before each item is saved, so the batch is replaced
	/// rather than appended.
	/// </summary>
	public void UpdateSale(params ScaleSaleItem[] scaleSaleItems) {
		if (0 == scaleSaleItems.Length) {
			return;
		}
		Check.Require(scaleSaleItems.GroupBy(x => new { x.Scale, x.Ticket, x.CreationDate }).Count() == 1, "Todos deberían ser del mismo ticket");
		
		UnitOfWork.CurrentSession.CreateSQLQuery(
					@"
					DELETE FROM ScaleSaleItem 
					WHERE Ticket = :ticket AND Scale = :scale AND CreationDate = :creationdate AND WorkplaceId = :workplaceId")
			.SetParameter("ticket", scaleSaleItems[0].Ticket)
			.SetParameter("scale", scaleSaleItems[0].Scale)
			.SetParameter("creationdate", scaleSaleItems[0].CreationDate)
			.SetParameter("workplaceId", scaleSaleItems[0].Workplace.Id)
			.ExecuteUpdate();

		scaleSaleItems.Each(x => UnitOfWork.CurrentSession.Save(x));
	}
	/// <summary>
	/// Same newest-batch window as GetByScaleAndTicket, across all scales and tickets, keeping rows
	/// whose HasBeenRead is 0.
	/// </summary>
	public IEnumerable<ScaleSaleItem> GetPending() {
		return UnitOfWork.CurrentSession
		                 .CreateSQLQuery(
						 @"				
					SELECT {x.*} FROM
					(   
						SELECT *, RANK() OVER (PARTITION by Scale,Ticket ORDER BY CreationDate desc) ranking 
						FROM ScaleSaleItem
						where CreationDate >= (
							-- Mínima fecha de apertura
							select min(OpenDate) 
							from SystemCloseOut sco 
							-- De los SystemCloseOut con la fecha de negocio del actual
							where sco.BusinessDay = (select BusinessDay from SystemCloseOut where CloseDate is null)
						)
					) x
					WHERE x.ranking = 1 and x.HasBeenRead = 0")
		                 .AddEntity("x", typeof(ScaleSaleItem))
		                 .List<ScaleSaleItem>();
	}
}
