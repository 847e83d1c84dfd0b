/*
 * Reads take-out data for reporting. Delivery persons and orders by time come from named queries
 * over a date range, run through the injected query provider. The count of new delivery or
 * take-away orders and the list of POS ids are read straight from the current unit-of-work
 * session. When no POS filter is given, GetDeliveryPersons fills it from GetAllPosIds, so an
 * absent filter covers every POS whose DeletionDate is null.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;

using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Services.Impl;
public class NHTakeOutOrdersDAO : Server.Services.ITakeOutOrdersDAO
{
    private readonly IQueryProvider queryProvider;

    public NHTakeOutOrdersDAO(IQueryProvider queryProvider)
    {
        this.queryProvider = queryProvider;
    }

    public IEnumerable<DeliveryPersonDTO> GetDeliveryPersons(DateTime @from, DateTime to, Maybe<int[]> posIds)
    {
        return queryProvider
            .GetNamedQuery("GetDeliveryPersons")
            .SetParameter("from", from)
            .SetParameter("to", to)
            .SetParameterList("posIds", posIds.GetValueOrCreateWith(GetAllPosIds))
            .SetResultTransformer(Transformers.AliasToBeanConstructor(typeof(DeliveryPersonDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last()))
            .List<DeliveryPersonDTO>();
    }

    public int GetNewOrderCount()
    {
        // Counts only Delivery and TakeAway orders whose DeliveryStatus is New. Other order types
        // are ignored whatever their status.
        return UnitOfWork.CurrentSession.QueryOver<SalesOrder>()
            .Where(x => x.Type == SalesOrderType.Delivery || x.Type == SalesOrderType.TakeAway)
            .Where(x => x.DeliveryStatus == DeliveryStatus.New).RowCount();
    }

    private int[] GetAllPosIds()
    {
        return UnitOfWork.CurrentSession.CreateSQLQuery("select Id from Pos where DeletionDate is null")
            .List<int>().ToArray();
    }

    public IEnumerable<TakeOutOrdersByTimeDTO> GetByTime(DateTime @from, DateTime to)
    {
        return queryProvider
            .GetNamedQuery("GetTakeOutOrdersByTime")
            .SetParameter("from", from)
            .SetParameter("to", to)
            .SetResultTransformer(Transformers.AliasToBean<TakeOutOrdersByTimeDTO>())
            .List<TakeOutOrdersByTimeDTO>();
    }
}
