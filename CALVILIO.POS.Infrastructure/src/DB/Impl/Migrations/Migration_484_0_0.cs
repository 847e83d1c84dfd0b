/*
 * Creates a WorkingPeriod table for user clock-in and clock-out records and a Fingerprint table
 * with a fingerprint-reader flag on Pos. It also grants a new permission to profiles that hold an
 * existing one. Finding WorkingPeriod marks the migration as applied.
 */
using System;
using System.Linq;
using CALVILIO.POS.Infrastructure.Licensing.Impl;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_484_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("WorkingPeriod");
        }

        protected override void Up(IDBContext db)
        {
            AddWorkingPeriods(db);
            AddUserFingerprints(db);
            AddPermissionToSellProductsFromOtherRolesInMenu(db);
        }

        private void AddUserFingerprints(IDBContext db)
        {
            // The column is nullable, and only Pos rows of Type 0 are set to 0, so other rows stay
            // null.
            db.AddNullColumn("Pos", "UseFingerprintReader", "bit");
            db.ExecuteNonQuery("update Pos set UseFingerprintReader = 0 where [Type] = 0");

            // The key on UserId and Position lets each user store at most one fingerprint per
            // position.
            db.ExecuteNonQuery(@"
CREATE TABLE [Fingerprint] (
	[UserId] [int] NOT NULL,
	[Name] [nvarchar](100) NOT NULL,
	[Data] [text] NULL,
	[Position] [int] NOT NULL,
PRIMARY KEY
(
	[UserId] ASC,
	[Position] ASC
))");
            db.AddForeignKey("FK_Fingerprint_UserId_User", "Fingerprint", "UserId", "User");
        }

        private void AddPermissionToSellProductsFromOtherRolesInMenu(IDBContext db)
        {
            // Every ProfilePermission row with 304 produces a row with 362 for the same profile.
            db.ExecuteNonQuery(@"
insert into ProfilePermission(ProfileId, Permission)
select ProfileId, 362
from ProfilePermission
where Permission = 304");
        }

        private void AddWorkingPeriods(IDBContext db)
        {
            // Clock-out columns are nullable because a period can be open, and clock-in needs a
            // Pos while clock-out may have none.
            db.ExecuteNonQuery(@"CREATE TABLE [WorkingPeriod](
	[Id] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[GlobalId] [uniqueidentifier] NOT NULL,
	[BusinessDay] [datetime] NOT NULL,
	[UserId] [int] NOT NULL,
	[Completed] [bit] NOT NULL,
	[WorkedHours] [decimal](12, 5) NULL,
	[ClockInPosId] [int] NOT NULL,
	[ClockInWhen] [datetime] NULL,
	[ClockOutPosId] [int] NULL,
	[ClockOutWhen] [datetime] NULL)
");
            db.AddForeignKey("FK_WorkingPeriod_UserId_User", "WorkingPeriod", "UserId", "User");
            db.AddForeignKey("FK_WorkingPeriod_ClockInPosId_Pos", "WorkingPeriod", "ClockInPosId", "Pos");
            db.AddForeignKey("FK_WorkingPeriod_ClockOutPosId_Pos", "WorkingPeriod", "ClockOutPosId", "Pos");
        }
    }
}
