/*
 * Stores scale counters by delegating every call to a NHLogicalDeletionRepository instance, so
 * saving, deleting and both lookups follow that class's behaviour unchanged.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHScaleCounterRepository : IScaleCounterRepository
{
	private readonly NHLogicalDeletionRepository<ScaleCounter> innerRepository = new NHLogicalDeletionRepository<ScaleCounter>();

	public void Save(ScaleCounter entity)
	{
		innerRepository.Save(entity);
	}

	public void Delete(ScaleCounter entity)
	{
		innerRepository.Delete(entity);
	}

	public ScaleCounter FindById(int id)
	{
		return innerRepository.FindById(id);
	}

	public IList<ScaleCounter> FindAll()
	{
		return innerRepository.FindAll();
	}
}
