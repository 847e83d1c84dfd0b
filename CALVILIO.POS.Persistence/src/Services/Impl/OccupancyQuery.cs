/*
 * Runs the named OccupancyStats query through the injected query provider, filtered by workplace
 * ids or by a sale centre, and maps each row onto OccupancyStats by alias.
 */
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Server.Services;
using NHibernate;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class OccupancyQuery : IOccupancyQuery
	{
		private readonly IQueryProvider queryProvider;

		public OccupancyQuery(IQueryProvider queryProvider)
		{
			this.queryProvider = queryProvider;
		}

		public IEnumerable<OccupancyStats> Execute(int[] workplaceIds = null, int? saleCenterId = null)
		{
			// Requires that at most one of the two filters be given; passing both fails the check.
			Check.Require(workplaceIds == null || !saleCenterId.HasValue, "En el caso del HubClient/Standalone, sólo se puede fijar como mucho un parámetro");
			// A missing workplace list becomes a one-element list holding -1, so the query always
			// gets a non-empty parameter list.
			workplaceIds = workplaceIds ?? new [] { -1 };

			return queryProvider.GetNamedQuery("OccupancyStats")
				.SetParameterList("workplaceIds", workplaceIds)
				.SetParameter("saleCenterId", saleCenterId)
				.SetResultTransformer(Transformers.AliasToBean<OccupancyStats>()).List<OccupancyStats>();
		}
	}
}
