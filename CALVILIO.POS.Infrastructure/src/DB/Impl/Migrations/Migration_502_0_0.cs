/*
 * Adds action button grid sizes to DisplayProfile, creates LoyaltyInfo with its Reward rows, and
 * lets tickets point to a LoyaltyInfo. HasBeenApplied checks the first column that Up adds.
 * LoyaltyInfo must be created before Reward and the Ticket column, because both get foreign keys
 * to it.
 */
using System;

using CALVILIO.POS.Common.Localization;



namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_502_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("DisplayProfile", "MainViewActionButtonColumns");
		}

		protected override void Up(IDBContext db)
		{
			AddTabletDisplayProfile(db);
			CreateLoyaltyInfo(db);
			CreateReward(db);
			AddLoyaltyInfoToTicket(db);
		}

		private void CreateLoyaltyInfo(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[LoyaltyInfo](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[MemberId] [nvarchar](120) NOT NULL,
	[PrinterText] [nvarchar](2048),
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");
		}

		private void CreateReward(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[Reward](
	[LoyaltyInfoId] [int] NOT NULL,
	[RewardId] [nvarchar](120) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[Type] [int] NOT NULL,
	[Value] [decimal](12, 6) NULL,
	[Code] [nvarchar](4) NULL
)");
			db.AddForeignKey("FK_Reward_LoyaltyInfoId_LoyaltyInfo", "Reward",
				"LoyaltyInfoId", "LoyaltyInfo");
		}

		private void AddLoyaltyInfoToTicket(IDBContext db)
		{
			// Nullable, so existing tickets carry no loyalty info.
			db.AddNullColumn("Ticket", "LoyaltyInfoId", "int");
			db.AddForeignKey("FK_Ticket_LoyaltyInfoId_LoyaltyInfo", "Ticket",
				"LoyaltyInfoId", "LoyaltyInfo");
		}

		private void AddTabletDisplayProfile(IDBContext db)
		{
			// Existing profiles get a grid of 6 columns by 5 rows.
			db.AddNotNullColumn("DisplayProfile", "MainViewActionButtonColumns", "int", 6);
			db.AddNotNullColumn("DisplayProfile", "MainViewActionButtonRows", "int", 5);
		}
	}
}
