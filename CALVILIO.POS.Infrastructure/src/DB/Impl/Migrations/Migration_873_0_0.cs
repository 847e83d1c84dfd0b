/*
 * Repairs Product's internal-order and purchase flags. HasBeenApplied always returns false.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_873_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return false;
        }

        protected override void Up(IDBContext db)
        {
            FixIsEnabledForInternalOrdersAndCanBePurchasedInProduct(db);
        }

        private void FixIsEnabledForInternalOrdersAndCanBePurchasedInProduct(IDBContext db)
        {
            db.ExecuteNonQuery(@"update [Product] set IsEnabledForInternalOrders = 0 where IsEnabledForInternalOrders = 1 and PurchaseUnitId is null");
            // Runs after the first update so that Origin 3 copies the corrected flag. For example,
            // an Origin 3 product with no purchase unit ends with both flags at 0.
            db.ExecuteNonQuery(@"update [Product] set CanBePurchased = 
	(select case Origin 
		when 1 then 1 
		when 3 then IsEnabledForInternalOrders 
else 0 end 
from Product p where p.Id = Product.Id)");
		}
    }
}
