/*
 * Selects a Serie for each document kind by a training flag, and for invoices and refunds also by
 * isBasic; GetAll enumerates them.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Restaurant;

public interface ISerieProvider
{
    Serie GetDeliveryNoteSerie(bool isForTraining);

    Serie GetSalesOrderSerie(bool isForTraining);

    Serie GetInvoiceSerie(bool isBasic, bool isForTraining);
    
    Serie GetRefundSerie(bool isBasic, bool isForTraining);

    IEnumerable<Serie> GetAll();
}
