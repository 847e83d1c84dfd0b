/*
 * Stores smart menu order settings through an inner NHRepository, except that listing queries the
 * session directly and leaves out rows with a DeletionDate.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSmartMenuOrderSettingsRepository : ISmartMenuOrderSettingsRepository
{
	private readonly NHRepository<SmartMenuOrderSettings> innerRepository = new NHRepository<SmartMenuOrderSettings>();

	public void Save(SmartMenuOrderSettings entity)
	{
		innerRepository.Save(entity);
	}

	public void Delete(SmartMenuOrderSettings entity)
	{
		innerRepository.Delete(entity);
	}

	public SmartMenuOrderSettings FindById(int id)
	{
		return innerRepository.Get(id);
	}

	/// <summary>
	/// Keeps only rows with no DeletionDate, collapsing duplicate roots with the distinct-root
	/// transformer.
	/// </summary>
	public IList<SmartMenuOrderSettings> FindAll()
	{
		return UnitOfWork.CurrentSession
						 .QueryOver<SmartMenuOrderSettings>()
						 .Where(x => x.DeletionDate == null)
						 .TransformUsing(new DistinctRootEntityResultTransformer())
						 .List();
	}


	/// <summary>
	/// Returns null when no settings have the id; otherwise converts the found settings with
	/// As&lt;T&gt;.
	/// </summary>
	public T FindById<T>(int id) where T : SmartMenuOrderSettings
	{
		var settings = FindById(id);
		if (null == settings)
		{
			return null;
		}
		return settings.As<T>();
	}
}
