/*
 * Schema migration that adds a display flag to Pos, a ShowInPos flag to User, a MajorGroup table
 * linked from Family, and four-decimal precision on several rate columns. It also replaces
 * per-user permissions with user profiles. Each user gets a Custom profile holding their old
 * UserPermission rows. Then likely administrators are moved onto one shared Admin profile, and
 * profiles no user points to are deleted. The steps in AddUserProfileTables depend on each other's
 * order, because later statements find the new profiles by their generated names.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_10_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The check looks only at the column that Up adds first, so a database where that step
            // ran counts as migrated.
            return db.ExistsColumn("Pos", "ShowLastSaleInLoginView");
        }

        /// <summary>
        /// The steps run in a fixed sequence on the same context, starting with the column that
        /// HasBeenApplied tests.
        /// </summary>
        protected override void Up(IDBContext db)
        {
            AddShowLastSaleInLoginViewToPosTable(db);
            AddUserProfileTables(db);
            AddMajorGroup(db);
            UpdateRatePrecisions(db);
            AddShowInPosToUserTable(db);
        }

        public void AddShowInPosToUserTable(IDBContext db)
        {
            // User is quoted because it is a reserved word in Firebird SQL. Existing rows receive
            // the value true.
            db.AddNotNullColumn("\"User\"", "ShowInPos", "SMALLINT", true);
        }

        /// <summary>
        /// Each listed rate column becomes decimal(12,4): twelve digits in total, four after the
        /// point, so a rate such as 21.5000 keeps four decimals.
        /// </summary>
        private void UpdateRatePrecisions(IDBContext db)
        {
            db.AlterColumnType("IncomingDeliveryNote", "DiscountRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax1VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax2VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax3VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax4VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax5VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax6VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax7VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax8VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax9VatRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNote", "Tax10VatRate", "decimal(12,4)");

            db.AlterColumnType("IncomingDeliveryNoteLine", "DiscountRate", "decimal(12,4)");
            db.AlterColumnType("IncomingDeliveryNoteLine", "VatRate", "decimal(12,4)");

            db.AlterColumnType("Ticket", "Tax1Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax2Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax3Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax4Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax5Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax6Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax7Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax8Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax9Rate", "decimal(12,4)");
            db.AlterColumnType("Ticket", "Tax10Rate", "decimal(12,4)");

            db.AlterColumnType("TicketLine", "DiscountRate", "decimal(12,4)");

            db.AlterColumnType("Vat", "VatRate", "decimal(12,4)");
        }

        private void AddMajorGroup(IDBContext db)
        {
            // The unique pair (DeletionDate, Name) lets a deleted group share its name with a live
            // one. Ids come from the sqMajorGroup generator created below.
            db.ExecuteNonQuery(@"
create table MajorGroup (
	Id INTEGER NOT NULL,
	DeletionDate TIMESTAMP,
	Name VARCHAR(120) not null,
	primary key (Id),
	unique (DeletionDate, Name))");

            // The column is nullable, so existing families stay valid without a major group.
            db.AddNullColumn("Family", "MajorGroupId", "int");
            db.AddForeignKey("FK_Family_MajorGroupId_MajorGroup".ToFirebirdForeignKey(),
                "Family", "MajorGroupId", "MajorGroup");

            db.AddNotNullColumn("PrintTemplate", "ShowMajorGroups", "SMALLINT", 0);

            db.ExecuteNonQuery("create generator sqMajorGroup");
        }

        private void AddShowLastSaleInLoginViewToPosTable(IDBContext db)
        {
            db.AddNotNullColumn("Pos", "ShowLastSaleInLoginView", "SMALLINT", 0);
        }

        private static string Quoted(string value)
        {
            // Doubles each single quote so localized text can sit inside a SQL string literal; for
            // example, O'Neil becomes O''Neil. Null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        private void AddUserProfileTables(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table UserProfile (
	Id INTEGER not null,
	Type VARCHAR(255) not null,
	DeletionDate TIMESTAMP,
	Name VARCHAR(120) not null,
	primary key (Id),
	unique (DeletionDate, Name))");
            db.ExecuteNonQuery("create generator SQUSERPROFILE");

            db.ExecuteNonQuery(@"
create table ProfilePermission (
	ProfileId INTEGER not null,
	Permission INTEGER)");
            db.AddForeignKey("FK_ProfilePermission_ProfileId_UserProfile".ToFirebirdForeignKey(),
                "ProfilePermission", "ProfileId", "UserProfile");

            // gen_id is selected from RDB$DATABASE, a one-row table, so the generator advances
            // once for the Admin profile.
            db.ExecuteNonQuery(@"
insert into UserProfile (Id, Type, Name) 
values ((select gen_id(SQUSERPROFILE, 1) from RDB$DATABASE), 'Admin', '{0}')".F(Quoted(Localize.Text(Msg.MSG_ADMIN_PROFILE))));

            // Creates one Custom profile per user, including deleted ones, and copies the user's
            // DeletionDate. If the localized prefix is "Profile of ", user Ann gets the profile
            // "Profile of Ann". The gen_id subquery runs for each row, so every profile gets its
            // own Id.
            db.ExecuteNonQuery(@"
insert into UserProfile(Id, Type, Name, DeletionDate) 
select 
	(select gen_id(SQUSERPROFILE, 1) from RDB$DATABASE),
	'Custom', 
	'{0}' || u.Name,
	u.DeletionDate
from ""User"" u".F(Quoted(Localize.Text(Msg.MSG_PROFILE_OF))));

            // Profiles are matched to users by the generated name and by DeletionDate. coalesce
            // replaces a null date on both sides with the same fallback, so two null dates compare
            // as equal.
            db.ExecuteNonQuery(@"
insert into ProfilePermission (ProfileId, Permission)
select pro.Id, up.Permission
from UserPermission up 
     inner join ""User"" u on up.UserId = u.Id
	 inner join UserProfile pro on pro.Name = '{0}' || u.Name 
                                 and coalesce(pro.DeletionDate, '18500101') = coalesce(u.DeletionDate, '18500101')"
.F(Quoted(Localize.Text(Msg.MSG_PROFILE_OF))));

            // The column starts nullable so it can be filled by the update below before it is made
            // mandatory.
            db.AddNullColumn(@"""User""", "ProfileId", "integer");
            db.AddForeignKey("FK_User_ProfileId_UserProfile"
                .ToFirebirdForeignKey(), @"""User""", "ProfileId", "UserProfile");

            db.ExecuteNonQuery(@"
update ""User"" u
set ProfileId = (
    select Id
    from UserProfile up
    where '{0}' || u.Name = up.Name
      and coalesce(up.DeletionDate, '18500101') = coalesce(u.DeletionDate, '18500101'))"
.F(Quoted(Localize.Text(Msg.MSG_PROFILE_OF))));

            // this is done in this way because Firebird's alter column script is not compatible with the generated one by NHibernate
            db.ExecuteNonQuery(@"
UPDATE RDB$RELATION_FIELDS SET RDB$NULL_FLAG = 1
WHERE lower(RDB$FIELD_NAME) = lower('ProfileId') AND lower(RDB$RELATION_NAME) = lower('User')");

            // The foreign key is dropped first so the old permission table can be deleted.
            db.DropConstraint("UserPermission", "FK_UserPermission_UserId_User".ToFirebirdForeignKey());
            db.DeleteTable("UserPermission");

            // ExecuteNonQuery returns the number of affected rows. Any live user whose name
            // contains "admin", in any letter case, is moved to the Admin profile.
            var adminCopies = db.ExecuteNonQuery(@"update ""User""
set ProfileId = (select Id from UserProfile where Type = 'Admin')
where Id in (select Id from ""User"" where lower(Name) like '%admin%' and DeletionDate is null)");

            // When no name matched, every user whose permission count equals the highest count
            // found among live users gets the Admin profile instead.
            if (adminCopies == 0)
            {
                db.ExecuteNonQuery(@"
update ""User""
set ProfileId = (select Id from UserProfile where Type = 'Admin')
where Id in (select u.Id
			 from ProfilePermission pp 
				inner join ""User"" u on pp.ProfileId = u.ProfileId
			 group by u.Id
			 having count(Permission) = (
				select First 1 count(Permission)
				from ProfilePermission pp 
					inner join ""User"" u on pp.ProfileId = u.ProfileId
				where u.DeletionDate is null
				group by u.Id
				order by count(permission) desc))");
            }

            // Profiles left unused after the Admin reassignment are removed. Their permissions are
            // deleted first, because ProfilePermission references UserProfile.
            db.ExecuteNonQuery(@"delete from ProfilePermission where ProfileId not in (select ProfileId from ""User"")");
            db.ExecuteNonQuery(@"delete from UserProfile where Id not in (select ProfileId from ""User"")");
        }
    }
}
