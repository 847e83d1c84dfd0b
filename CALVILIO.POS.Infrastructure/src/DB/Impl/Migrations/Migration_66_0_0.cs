/*
 * Extends POS groups to sale centers and maps, following the pattern Migration_65_0_0 uses for
 * families and categories: a ValidForAllPosGroups flag defaulting to true, plus a link table keyed
 * by the owner id and PosGroupId pair. HasBeenApplied looks for the SaleCenter flag added by the
 * first step.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_66_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("SaleCenter", "ValidForAllPosGroups");
        }

        protected override void Up(IDBContext db)
        {
            AddPosGroupsToSaleCenter(db);
            AddPosGroupsToMap(db);
            RenameCategoryPosGroupsForeignKey(db);
        }

        private void RenameCategoryPosGroupsForeignKey(IDBContext db)
        {
            // Renames FK_CategoryPosGroups_CategoryId_Family to the name Migration_65_0_0 gives
            // the category key.
            db.RenameConstraint("FK_CategoryPosGroups_CategoryId_Family", "FK_CategoryPosGroups_CategoryId_Category");
        }

        private void AddPosGroupsToSaleCenter(IDBContext db)
        {
            // Existing sale centers get true, so none of them needs rows in the
            // SaleCenterPosGroups link table.
            db.AddNotNullColumn("SaleCenter", "ValidForAllPosGroups", "bit", true);
            db.ExecuteNonQuery(@"
create table SaleCenterPosGroups (
       SaleCenterId INT not null,
       PosGroupId INT not null,
       primary key (SaleCenterId, PosGroupId)
    )");
            db.AddForeignKey("FK_SaleCenterPosGroups_PosGroupId_PosGroup", "SaleCenterPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_SaleCenterPosGroups_SaleCenterId_SaleCenter", "SaleCenterPosGroups", "SaleCenterId", "SaleCenter");
        }

        private void AddPosGroupsToMap(IDBContext db)
        {
            db.AddNotNullColumn("Map", "ValidForAllPosGroups", "bit", true);
            db.ExecuteNonQuery(@"
create table MapPosGroups (
       MapId INT not null,
       PosGroupId INT not null,
       primary key (MapId, PosGroupId)
    )");
            db.AddForeignKey("FK_MapPosGroups_PosGroupId_PosGroup", "MapPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_MapPosGroups_SaleCenterId_SaleCenter", "MapPosGroups", "MapId", "Map");
        }
    }
}
