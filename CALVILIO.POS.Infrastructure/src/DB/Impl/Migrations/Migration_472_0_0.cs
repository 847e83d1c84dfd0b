/*
 * Adds an EnableCommunications flag to Workplace and creates TimeFrameGroup. Every existing
 * TimeFrame moves under one default group and gets a zero-based index in place of its Id column.
 * On installations that are not standalone, profiles holding one existing permission are also
 * granted three new ones.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_472_0_0 : Migration
    {
        /// <summary>
        /// The settings are read from the server settings store to decide whether the permission
        /// grants apply.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore = new ServerSettingsStore();
        
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Workplace", "EnableCommunications");
        }

        protected override void Up(IDBContext db)
        {
            AddEnableCommunicationsToWorkplace(db);
            AddTimeFrameGroupTable(db);
            AddTimeFrameGroupPermissions(db);
        }

        private void AddTimeFrameGroupPermissions(IDBContext db)
        {
            var settings = settingsStore.Load();
            // Standalone installations receive none of the three permission rows.
            if (settings.InstallationType == Common.InstallationType.Standalone) return;

            // Each profile that already holds 10313 also gets 10350. DISTINCT stops a profile that
            // appears several times from getting duplicate rows. The next two statements repeat
            // this for 10351 and 10352.
            db.ExecuteNonQuery(@"
INSERT INTO ProfilePermission(ProfileId, Permission)
SELECT DISTINCT ProfileId, 10350
FROM ProfilePermission
WHERE Permission = 10313");

            db.ExecuteNonQuery(@"
INSERT INTO ProfilePermission(ProfileId, Permission)
SELECT DISTINCT ProfileId, 10351
FROM ProfilePermission
WHERE Permission = 10313");

            db.ExecuteNonQuery(@"
INSERT INTO ProfilePermission(ProfileId, Permission)
SELECT DISTINCT ProfileId, 10352
FROM ProfilePermission
WHERE Permission = 10313");

        }

        private void AddTimeFrameGroupTable(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table [TimeFrameGroup](
Id int identity(1,1) not null,
Name nvarchar(120) not null,
primary key(Id),
CONSTRAINT UQ_TIME_FRAME_GROUP_NAME UNIQUE (Name)
)");
            // The group name comes from localized text, with single quotes doubled so it fits
            // inside the SQL literal, and a null text becomes an empty name. As the first row of a
            // fresh identity(1,1) table, the group gets Id 1, which is the default the next column
            // uses.
            db.ExecuteNonQuery("insert into TimeFrameGroup(Name) values('{0}')".F((Localize.Text(Res.Msg.MSG_DEFAULT_TIME_FRAME_GROUP) ?? string.Empty).Replace("'", "''")));
            db.AddNotNullColumn("TimeFrame", "TimeFrameGroupId", "int", 1);
            // The index is filled next from ROW_NUMBER ordered by Id, minus one, so frames with
            // Ids 4, 7 and 9 get indexes 0, 1 and 2.
            db.AddNotNullColumn("TimeFrame", "TimeFrameIndex", "int", 0);

            // Generación de las posiciones de cada timeFrame
            db.ExecuteNonQuery(@"
with TimeFrameNumber(TimeFrameId, Number) as
(
	select
		tf.Id as TimeFrameId, ROW_NUMBER() over(order by tf.Id) as Number
	from
		TimeFrame tf
)
update
	tf
set
	tf.TimeFrameIndex = tfn.Number - 1
from
	TimeFrame tf
	inner join TimeFrameNumber tfn on tf.Id = tfn.TimeFrameId");

            // The primary key must be dropped before the Id column can be removed. ToArray
            // collects the unique key names before any of them is dropped, and the foreign key is
            // added last, once every row already points at group 1.
            db.DropConstraint("TimeFrame", db.GetPrimaryKeyName("TimeFrame"));
            db.RemoveColumn("TimeFrame", "Id");
            db.GetUniqueKeys("TimeFrame").ToArray().Each(x => db.DropConstraint("TimeFrame", x));
            db.AddForeignKey("FK_TimeFrame_TimeFrameGroupId_TimeFrameGroup", "TimeFrame", "TimeFrameGroupId", "TimeFrameGroup");
        }

        private void AddEnableCommunicationsToWorkplace(IDBContext db)
        {
            // Existing workplaces start with communications enabled.
            db.AddNotNullColumn("Workplace", "EnableCommunications", "bit", true);
        }
    }
}
