/*
 * Plain data holder naming a sale center by id and name together with a sale location name.
 */
namespace CALVILIO.POS.Infrastructure.SmartMenu
{
    public class SmartMenuPaymentLocation
    {
        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public string SaleLocationName { get; set; }
    }
}
