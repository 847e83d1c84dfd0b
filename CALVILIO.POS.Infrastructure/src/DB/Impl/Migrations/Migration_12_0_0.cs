/*
 * Adds stock change tables, POS and user options, a MajorGroup table for families and wider rate
 * precision. It replaces per-user permissions with user profiles. Applied state is keyed on the
 * StockChange table from the first step. The profile conversion is an ordered sequence: each user
 * gets a profile matched by prefixed name and deletion date. ProfileId is then made mandatory, one
 * or more users are promoted to Admin and unreferenced profiles are removed.
 */
using System;
using System.Linq;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_12_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("StockChange");
        }

        protected override void Up(IDBContext db)
        {
            AddStockChangesTables(db);
            AddShowLastSaleInLoginViewToPosTable(db);
            AddUserProfileTables(db);
            AddMajorGroup(db);
            UpdateRatePrecisions(db);
            AddShowInPosToUserTable(db);
        }

        public void AddShowInPosToUserTable(IDBContext db)
        {
            db.AddNotNullColumn("User", "ShowInPos", "bit", true);
        }

        private void UpdateRatePrecisions(IDBContext db)
        {
            // decimal(12,4) keeps four decimal places and up to eight integer digits, so a rate
            // like 21.5 is stored as 21.5000.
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

            db.AlterColumnType("TicketLineAddin", "VatRate", "decimal(12,4)");

            db.AlterColumnType("Vat", "VatRate", "decimal(12,4)");
        }

        private void AddMajorGroup(IDBContext db)
        {
            // Because SQL Server treats nulls as equal in unique constraints, only one undeleted
            // group per name is allowed, while deleted rows with distinct deletion dates may share
            // it.
            db.ExecuteNonQuery(
@"
create table MajorGroup (
	Id INT IDENTITY NOT NULL,
	DeletionDate DATETIME null,
	Name NVARCHAR(120) not null,
	primary key (Id),
	unique (DeletionDate, Name))");

            // Nullable so existing families need no major group.
            db.AddNullColumn("Family", "MajorGroupId", "int");
            db.AddForeignKey("FK_Family_MajorGroupId_MajorGroup", "Family", "MajorGroupId", "MajorGroup");

            db.AddNotNullColumn("PrintTemplate", "ShowMajorGroups", "bit", false);
        }

        private void AddShowLastSaleInLoginViewToPosTable(IDBContext db)
        {
            db.AddNullColumn("Pos", "ShowLastSaleInLoginView", "bit");
            // Only Pos rows of Type 0 get 0; other types keep null.
            db.ExecuteNonQuery("update Pos set ShowLastSaleInLoginView = 0 where [Type] = 0");
        }

        private void AddStockChangesTables(IDBContext db)
        {
            var sql = @" 
create table StockChange (
        Id INT IDENTITY NOT NULL,
       Date DATETIME not null,
       Reason NVARCHAR(120) not null,
       primary key (Id)
    )";
            db.ExecuteNonQuery(sql);

            sql = @"
create table StockChangeLine (
        Id INT IDENTITY NOT NULL,
       ProductId INT not null,
       ProductName NVARCHAR(120) not null,
       QuantityInSaleUnit DECIMAL(12, 3) not null,
       StockChangeId INT null,
       StockChangeLineIndex INT null,
       primary key (Id)
    )";
            // StockChangeId and StockChangeLineIndex are nullable, so a line can exist before it
            // is attached to a change.
            db.ExecuteNonQuery(sql);

            db.AddForeignKey("FK_StockChangeLine_StockChangeId_StockChange", "StockChangeLine", "StockChangeId", "StockChange");
        }

        private void AddUserProfileTables(IDBContext db)
        {
            // Creates tables for user profiles with a column that relates a User with a profile.
            // Generates a profile for each existing user, with his old permissions.
            // Fills User.ProfileId with the profile for that user.
            // Deletes UserPermission table and redundant profiles.
            db.ExecuteNonQuery(
@"
create table UserProfile (
	Id INT IDENTITY NOT NULL,
	Type NVARCHAR(255) not null,
	DeletionDate DATETIME null,
	Name NVARCHAR(120) not null,
	primary key (Id),
	unique (DeletionDate, Name))");
            db.ExecuteNonQuery(
@"
 create table ProfilePermission (
	ProfileId INT not null,
	Permission INT null)");
            db.AddForeignKey("FK_ProfilePermission_ProfileId_UserProfile", "ProfilePermission", "ProfileId", "UserProfile");
            
            // Insert an admin profile.
            var profileName = Localize.Text(Res.Msg.MSG_ADMIN_PROFILE).Replace("'", "''");
            // The admin profile is the only row with Type 'Admin'; later subqueries select it by
            // Type and expect a single match.
            db.ExecuteNonQuery("insert into [UserProfile] ([Type], [Name]) values ('Admin', '{0}')".F(profileName));

            // Insert a profile for each user based on their permissions.
            var profileOfName = Localize.Text(Res.Msg.MSG_PROFILE_OF).Replace("'", "''");
            // One Custom profile per user, including deleted users, named with the localized
            // prefix plus the user name and carrying the user's deletion date.
            db.ExecuteNonQuery("""
                               
                               insert into UserProfile(Type, Name, DeletionDate) 
                               select 'Custom', '{0}' + u.Name, u.DeletionDate
                               from [User] u
                               """.F(profileOfName));
            // Profiles are matched back to users by prefixed name and deletion date. isnull maps
            // both null dates to the same fixed date so live users and live profiles compare
            // equal, since null = null is not true in SQL.
            db.ExecuteNonQuery(
@"
insert into ProfilePermission (ProfileId, Permission)
select pro.Id, up.Permission
from UserPermission up 
     inner join [User] u on up.UserId = u.Id
	 inner join [UserProfile] pro on pro.[Name] = '{0}' + u.[Name] 
                                 and isnull(pro.DeletionDate, '18500101') = isnull(u.DeletionDate, '18500101')
".F(profileOfName));

            // The column starts nullable because existing rows have no value yet. It is filled by
            // the update and only then made not null, which fails if any user was left unmatched.
            db.AddNullColumn("User", "ProfileId", "int");
            db.AddForeignKey("FK_User_ProfileId_UserProfile", "User", "ProfileId", "UserProfile");
            db.ExecuteNonQuery(
@"
update [User] 
set ProfileId = [UserProfile].Id
from [User] inner join [UserProfile]
	on '{0}' + [User].[Name] = [UserProfile].[Name]
    and isnull([UserProfile].DeletionDate, '18500101') = isnull([User].DeletionDate, '18500101')".F(profileOfName));
            db.ExecuteNonQuery("alter table [User] alter column [ProfileId] int not null");

            // The foreign key must go before UserPermission can be deleted.
            db.DropConstraint("UserPermission", "FK_UserPermission_UserId_User");
            db.DeleteTable("UserPermission");

            // Assign Admin profile to users named admin, or else to the users with most permissions.
            var updated = db.ExecuteNonQuery(
@"update [User]
set ProfileId = (select Id from [UserProfile] where [Type] = 'Admin')
where Id in (select Id from [User] where lower([Name]) like '%admin%' and DeletionDate is null)");

            if (updated == 0)
            {
                // Fallback: users whose permission count equals the highest count among undeleted
                // users get Admin, e.g. counts 5, 8, 8 promote both users with 8. The outer
                // grouping does not filter deleted users. count ignores null Permission values,
                // and if no undeleted user has any permissions, nobody is updated.
                db.ExecuteNonQuery(
@"
update [User]
set ProfileId = (select Id from [UserProfile] where [Type] = 'Admin')
where Id in (select u.Id
			 from [ProfilePermission] pp 
				inner join [User] u on pp.ProfileId = u.ProfileId
			 group by u.Id
			 having count(Permission) = (
				select Top 1 count(Permission)
				from [ProfilePermission] pp 
					inner join [User] u on pp.ProfileId = u.ProfileId
				where u.DeletionDate is null
				group by u.Id
				order by count(permission) desc))");
            }

            // Permissions are removed before profiles because ProfilePermission references
            // UserProfile. Custom profiles replaced by Admin disappear, and the Admin profile is
            // deleted too if no user received it.
            db.ExecuteNonQuery(
@"delete from [ProfilePermission] where ProfileId not in (select ProfileId from [User])");

            db.ExecuteNonQuery(
@"delete from [UserProfile] where Id not in (select ProfileId from [User])");
        }
    }
}
