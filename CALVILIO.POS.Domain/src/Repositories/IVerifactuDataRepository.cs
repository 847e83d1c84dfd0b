/*
 * Reads VerifactuData in batches of batchSize for one SIF settings id and an optional workplace
 * id, and checks whether a workplace has any such data.
 */
using System;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IVerifactuDataRepository
    {
        VerifactuData[] GetNextBatchToSend(Int32 sifSettingsId, Int32? workplaceId, Int32 batchSize);
        Boolean HasVerifactuData(Int32 workplaceId);
    }
}
