/*
 * Builds a status report of hub communications for each active workplace with a single SQL query,
 * stamping every row with the running application version taken from the injected environment.
 */
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Transform;

using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHHubCommsDAO : IHubCommsDAO
	{
		/// <summary>
		/// Source of the version written into HubVersion.
		/// </summary>
		private readonly ISystemEnvironment environment;

		public NHHubCommsDAO(ISystemEnvironment environment)
		{
			this.environment = environment;
		}

		public IEnumerable<HubCommsDTO> FindActives()
		{
			// Inner joins drop workplaces lacking either a HubComms or a WorkplaceUpdate row;
			// AliasToBean fills HubCommsDTO properties by the column aliases, so each alias must
			// match a property name.
			return
				UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	w.Id as WorkplaceId,
	w.Name as WorkplaceName,
	c.CheckDate as CheckDate,
	c.CheckVersion as CheckVersion,
	:applicationVersion as HubVersion,
	c.PendingDataGenerationDate as PendingDataGenerationDate,
	c.DownloadStatus as DownloadStatus,
	c.DownloadConfirmationDate as DownloadConfirmationDate,
	c.DownloadErrorMessage as DownloadErrorMessage,
	c.UploadStatus as UploadStatus,
	c.UploadDate as UploadDate,
	c.UploadErrorMessage as UploadErrorMessage,
	u.Status as UpdateStatus,
	u.SendDate as UpdateSendDate,
	u.PendingDate as UpdatePendingDate
from 
	Workplace w 
	inner join HubComms c on c.WorkplaceId = w.Id
	inner join WorkplaceUpdate u on u.WorkplaceId = w.Id
where 
	w.DeletionDate is null and
	w.EnableCommunications = 1
")
					.SetParameter("applicationVersion", environment.ApplicationVersion)
					.SetResultTransformer(Transformers.AliasToBean<HubCommsDTO>())
					.List<HubCommsDTO>();
		}	
	}
}
