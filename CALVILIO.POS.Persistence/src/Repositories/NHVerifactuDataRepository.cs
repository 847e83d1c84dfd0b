/*
 * Selects VerifactuData records to send in batches in Id order, and checks whether a workplace has
 * any such records.
 */
using System.Linq;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHVerifactuDataRepository : IVerifactuDataRepository
{
	public VerifactuData[] GetNextBatchToSend(int sifSettingsId, int? workplaceId, int batchSize)
	{
		// Picks rows with status 0 or 4 for one SIF settings id and workplace, oldest Id first,
		// capped at batchSize; a null workplaceId becomes 0 and so matches records that have no
		// workplace.
		return UnitOfWork.CurrentSession
			.CreateQuery(@"
				select 
					vd 
				from 
					VerifactuData vd
					inner join vd.SifSettings st
					left join vd.Workplace w 
				where (vd.Status = 0 or vd.Status = 4)
					and isnull(vd.Workplace.Id, 0) = :workplaceId
					and vd.SifSettings.Id = :sifSettingsId
				order by vd.Id asc")
			.SetParameter("sifSettingsId", sifSettingsId)
			.SetParameter("workplaceId", workplaceId ?? 0)
			.SetMaxResults(batchSize)
			.List<VerifactuData>().ToArray();
	}
	
	public bool HasVerifactuData(int workplaceId)
	{
		return UnitOfWork.CurrentSession.Query<VerifactuData>().Any(x => x.Workplace.Id == workplaceId);
	}	
}
