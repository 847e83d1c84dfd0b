/*
 * Renames two foreign keys on Workplace to names containing SalesOrderSerieId. Each rename runs
 * only when its old name exists. Only the new sales-order key name marks completion, so once that
 * key exists the training-key rename is not attempted again.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_856_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsForeignKey("Workplace", "FK_Workplace_SalesOrderSerieId_Serie");
        }

        protected override void Up(IDBContext db)
        {
            FixForeignKeyFromWorkplaceToSalesOrderSerie(db);
        }

        private void FixForeignKeyFromWorkplaceToSalesOrderSerie(IDBContext db)
        {
            if (db.ExistsForeignKey("Workplace", "FK_Workplace_SalesOrderId_Serie"))
            {
                db.RenameConstraint("FK_Workplace_SalesOrderId_Serie", "FK_Workplace_SalesOrderSerieId_Serie");
            }

            if (db.ExistsForeignKey("Workplace", "FK_Workplace_TrainingSalesOrderId_Serie"))
            {
                db.RenameConstraint("FK_Workplace_TrainingSalesOrderId_Serie", "FK_Workplace_TrainingSalesOrderSerieId_Serie");
            }
        }
    }
}
