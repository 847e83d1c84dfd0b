/*
 * Serialized as CustomerSpecialPrice; identifies a row by customer and sale format, with three
 * optional prices.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	[SerializeAs("CustomerSpecialPrice")]
	public class CustomerSpecialPriceModel
	{
	    public int SaleFormatId { get; set; }
	    public int CustomerId { get; set; }
        public decimal? Main { get; set; }
        public decimal? MenuItem { get; set; }
        public decimal? Addin { get; set; }
    }
}
