/*
 * Grants the RefundATicket permission to each profile that holds any of four stock or cash
 * permissions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_840_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db)
	{
		return false;
	}

	protected override void Up(IDBContext db)
	{
		AddReferencedRefundPermissionFor(db);
	}

	private void AddReferencedRefundPermissionFor(IDBContext db)
	{
		var profiles = new List<int>();

		var permissions = new[]
		{
			(int)Permission.StockMoveReference, 
			(int)Permission.CheckIn, 
			(int)Permission.CheckOut,
			(int)Permission.Cashout
		};
		// Profile ids are collected first, one per profile because of distinct, and the inserts
		// run only after the reader callback has finished. The IN list is built by joining the
		// numeric enum values with commas.
		db.ExecuteReader(
			$"select distinct ProfileId from ProfilePermission where Permission in ({string.Join(",", permissions.ToArray())})",
			(reader) =>
			{
				profiles.Add(Convert.ToInt32(reader["ProfileId"]));
			});
		profiles.ForEach(p => db.ExecuteNonQuery("insert into ProfilePermission(ProfileId, Permission) values({0}, {1})".F(p, (int)Permission.RefundATicket)));
	}
}
