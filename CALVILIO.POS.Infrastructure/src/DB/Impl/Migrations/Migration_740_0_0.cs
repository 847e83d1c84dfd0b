/*
 * Lets a Pos row reference another Pos as its master through a self-referencing foreign key, and
 * adds a SearchMode setting. The migration counts as applied once Pos.MasterId exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_740_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "MasterId");
        }
        
        protected override void Up(IDBContext db)
        {
            AddMasterToPos(db);
            AddSearchModeToPos(db);
        }
        
        private void AddMasterToPos(IDBContext db)
        {
            db.AddNullColumn("Pos", "MasterId", "int");
        
            db.AddForeignKey("FK_Pos_MasterId_Pos", "Pos", "MasterId", "Pos");
        }
        
        private void AddSearchModeToPos(IDBContext db)
        {
            // Existing POS rows get SearchMode 1.
            db.AddNotNullColumn("Pos", "SearchMode", "int", 1);
        }
    }
}
