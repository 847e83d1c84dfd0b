/*
 * Implements the action display profile repository by passing each of its four calls unchanged to
 * one generic logical-deletion repository held in a field.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHActionDisplayProfileRepository : IActionDisplayProfileRepository
	{
		/// <summary>
		/// Each instance of this repository owns its own inner repository, created when the field
		/// is initialised.
		/// </summary>
		private readonly NHLogicalDeletionRepository<ActionDisplayProfile> inner = new NHLogicalDeletionRepository<ActionDisplayProfile>();
		public ActionDisplayProfile FindById(int id)		{	return inner.FindById(id);	}
		public IList<ActionDisplayProfile> FindAll()		{	return inner.FindAll();	}
		public void Save(ActionDisplayProfile entity)		{	inner.Save(entity);	}
		public void Delete(ActionDisplayProfile entity)	{	inner.Delete(entity); }
	}
}
