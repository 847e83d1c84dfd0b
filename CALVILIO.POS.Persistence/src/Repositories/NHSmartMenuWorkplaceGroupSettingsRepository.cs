/*
 * Stores smart menu settings for workplace groups by passing save, delete, lookup by id and full
 * listing unchanged to an NHRepository instance held by each repository object, so no filtering or
 * extra rules are applied here.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSmartMenuWorkplaceGroupSettingsRepository : ISmartMenuWorkplaceGroupSettingsRepository
{
	private readonly NHRepository<SmartMenuWorkplaceGroupSettings> innerRepository = new NHRepository<SmartMenuWorkplaceGroupSettings>();

	public void Save(SmartMenuWorkplaceGroupSettings entity)
	{
		innerRepository.Save(entity);
	}

	public void Delete(SmartMenuWorkplaceGroupSettings entity)
	{
		innerRepository.Delete(entity);
	}

	public SmartMenuWorkplaceGroupSettings FindById(int id)
	{
		return innerRepository.Get(id);
	}

	public IList<SmartMenuWorkplaceGroupSettings> FindAll()
	{
		return innerRepository.FindAll();
	}
}
