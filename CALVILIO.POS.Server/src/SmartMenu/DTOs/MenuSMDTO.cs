/*
 * A named group with a MaxItems cap over a list of product ids, plus a price wrapper whose null
 * means no price is set.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class MenuGroupSMDTO
    {
        public string Name { get; set; }

        public int MaxItems { get; set; }

        public int[] ProductIds { get; set; }
    }

    public class MenuPriceSMDTO
    {
        public decimal? Price { get; set; }
    }
}
