/*
 * Adds a PushNotificationToken table linked to users, a transaction type on CardTransaction and
 * personal and address columns on User. It also makes the address columns of four tables NOT NULL
 * after replacing their nulls with empty strings. Finding the token table, which the first step
 * creates, marks the migration as applied.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Infrastructure.Licensing.Impl;
using CALVILIO.POS.Infrastructure.System;
using System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_483_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("PushNotificationToken");
        }

        protected override void Up(IDBContext db)
        {
            AddPushNotificationTable(db);
            AddTypeToCardTransaction(db);
            AddUserExtraInfo(db);
            AlterAddressColumnTypes(db);
        }

        private void AddUserExtraInfo(IDBContext db)
        {
            // Every new User column is NOT NULL and starts as an empty string for existing users.
            db.AddNotNullColumn("User", "SocialSecurityNumber", "nvarchar(50)", String.Empty);
            db.AddNotNullColumn("User", "Nif", "nvarchar(50)", String.Empty);
            db.AddNotNullColumn("User", "Telephone", "nvarchar(100)", String.Empty);
            db.AddNotNullColumn("User", "Email", "nvarchar(100)", String.Empty);

            db.AddNotNullColumn("User", "Street", "nvarchar(100)", String.Empty);
            db.AddNotNullColumn("User", "City", "nvarchar(100)", String.Empty);
            db.AddNotNullColumn("User", "Region", "nvarchar(100)", String.Empty);
            db.AddNotNullColumn("User", "ZipCode", "nvarchar(100)", String.Empty);

        }

        private void AlterAddressColumnTypes(IDBContext db)
        {
            // Each table gets the same four-column treatment. Table names are bracketed in the
            // SQL, so reserved words would still parse.
            new[] { "Company", "Customer", "Workplace", "Warehouse" }.Each(
                table =>
                {
                    // Nulls are replaced before the NOT NULL alters below, because SQL Server
                    // rejects that change while nulls remain.
                    db.ExecuteNonQuery("update [{0}] set Street = '' where Street is null".F(table));
                    db.ExecuteNonQuery("update [{0}] set City = '' where City is null".F(table));
                    db.ExecuteNonQuery("update [{0}] set Region = '' where Region is null".F(table));
                    db.ExecuteNonQuery("update [{0}] set ZipCode = '' where ZipCode is null".F(table));

                    db.AlterColumnType(table, "Street", "nvarchar(100) not null");
                    db.AlterColumnType(table, "City", "nvarchar(100) not null");
                    db.AlterColumnType(table, "Region", "nvarchar(100) not null");
                    db.AlterColumnType(table, "ZipCode", "nvarchar(100) not null");
                });
        }

        private void AddTypeToCardTransaction(IDBContext db)
        {
            // Existing card transactions are marked as CardTransactionType.ClearOne.
            db.AddNotNullColumn("CardTransaction", "TransactionType", "int", CardTransactionType.ClearOne);
        }

        private void AddPushNotificationTable(IDBContext db)
        {
            // The token is the primary key, so each token belongs to exactly one user, and its
            // owner must exist in User.
            db.ExecuteNonQuery(@"create table PushNotificationToken (
	Token nvarchar(256) primary key,
	UserId int not null constraint FK_PushNotificationToke_UserId_User references [User](Id),
	CreationDate datetime not null
)");
        }
    }
}
