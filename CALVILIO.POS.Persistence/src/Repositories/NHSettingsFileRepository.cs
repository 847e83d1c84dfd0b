/*
 * Stores settings files by passing save, delete, lookup by id and full listing straight to an
 * NHRepository instance created with each repository object.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSettingsFileRepository : ISettingsFileRepository {
	private readonly NHRepository<SettingsFile> innerRepository = new NHRepository<SettingsFile>();
	
	public void Save(SettingsFile entity) => innerRepository.Save(entity);
    public void Delete(SettingsFile entity) => innerRepository.Delete(entity);
    public SettingsFile FindById(int id) => innerRepository.Get(id);
    public IList<SettingsFile> FindAll() => innerRepository.FindAll();
}
