/*
 * Keeps the GStock upload queue as database rows through the ambient NHibernate session, so each
 * call needs an open unit of work. Enqueue adds a row for a workplace and business day with empty
 * cached XML. Peek reads the row with the lowest Id as the next one to process, and Delete removes
 * that row and flushes.
 */
using CALVILIO.POS.Bus.GStock.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Infrastructure.GStock.Impl;

public class GStockUploadQueue : IGStockUploadQueue
{
  public void Enqueue(int workplaceId, DateTime businessDay)
  {
    UnitOfWork.CurrentSession.Save(new GStockMessageDTO
      {
        WorkplaceId = workplaceId,
        BusinessDay = businessDay,
        XmlCachedData = string.Empty
      });
  }

  public Maybe<GStockMessageDTO> Peek()
  {
    return UnitOfWork.CurrentSession.QueryOver<GStockMessageDTO>()
      .OrderBy(x => x.Id).Asc
      .Take(1)
      .SingleOrDefault()
      .ToMaybe();
  }

  public void Delete(GStockMessageDTO message)
  {
    UnitOfWork.CurrentSession.Delete(message);
    UnitOfWork.CurrentSession.Flush();
  }

  public void Delete(int messageId)
  {
    GStockMessageDTO message = UnitOfWork.CurrentSession.Get<GStockMessageDTO>(messageId);
    // An Id with no row is ignored.
    if (message != null)
      Delete(message);
  }

  public GStockPendingUploadDTO[] GetAllPendingUploads()
  {
    // The column aliases match GStockPendingUploadDTO properties for AliasToBean, and the inner
    // join leaves out messages without a matching workplace.
    const string query = """
                         select m.Id, m.BusinessDay, m.LastError, w.Id WorkplaceId, w.Name WorkplaceName
                         from GStockMessage m inner join Workplace w on m.WorkplaceId = w.Id
                         """;
    return UnitOfWork.CurrentSession.CreateSQLQuery(query)
      .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<GStockPendingUploadDTO>())
      .List<GStockPendingUploadDTO>().ToArray();
  }

  public void ClearAll()
  {
    UnitOfWork.CurrentSession.DeleteAll("GStockMessageDTO");
  }
}
