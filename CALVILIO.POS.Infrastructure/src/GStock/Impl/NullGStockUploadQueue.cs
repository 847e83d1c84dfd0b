/*
 * Implements the queue interface without storage: Enqueue and both deletes do nothing, Peek always
 * yields an empty Maybe, and GetAllPendingUploads returns an empty array.
 */
using CALVILIO.POS.Bus.GStock.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.GStock.Impl;

public class NullGStockUploadQueue : IGStockUploadQueue
{
  public void Enqueue(int workplaceId, DateTime businessDay)
  {
  }

  public Maybe<GStockMessageDTO> Peek()
  {
    return Maybe<GStockMessageDTO>.Empty;
  }

  public void Delete(GStockMessageDTO message)
  {
  }

  public void Delete(int messageId)
  {
  }

  public GStockPendingUploadDTO[] GetAllPendingUploads()
  {
    return [];
  }

  public void ClearAll()
  {
  }
}
