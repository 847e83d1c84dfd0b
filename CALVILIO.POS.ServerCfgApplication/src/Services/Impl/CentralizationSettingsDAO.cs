/*
 * Reads centralization state straight from the POS database through a gateway built on the
 * NHibernate connection string: the single workplace row and whether any UploadMessage rows exist.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.Management.Centralization;
using System.Collections.Generic;
using System.Data;
using System;
using System.Linq;
namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class CentralizationSettingsDAO : ICentralizationSettingsDAO
    {
        private readonly StandardDBGateway db;

        public CentralizationSettingsDAO(IObjectPersister<HibernateSettings> hibernateSettingsStore)
        {
            // The settings are loaded once here, so a later change to the connection string needs
            // a new instance.
            this.db = new StandardDBGateway(hibernateSettingsStore.Load().ConnectionString);
        }

        public WorkplaceInfo GetWorkplaceInfo()
        {
            var workplaces = new List<WorkplaceInfo>();
            this.db.Execute(ctx => ctx.ExecuteReader("select Id, Name from Workplace", reader => workplaces.Add(new WorkplaceInfo { Id = reader.GetInt32(0), Name = reader.GetString(1) })));

            // No rows gives null, and more than one row makes SingleOrDefault throw
            // InvalidOperationException.
            return workplaces.SingleOrDefault();
        }

        public bool ExistsPendingData()
        {
            bool any = false;
            this.db.Execute(ctx => any = Convert.ToInt32(ctx.ExecuteScalar("select count(id) from UploadMessage")) > 0);

            return any;
        }
    }
}
