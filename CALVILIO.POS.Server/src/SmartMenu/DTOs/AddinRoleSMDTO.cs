/*
 * An add-in slot: a name, a MinAddins to MaxAddins count range and the sale format ids that may
 * fill it.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class AddinRoleSMDTO
    {
        public string Name { get; set; }

        public int MinAddins { get; set; }

        public int MaxAddins { get; set; }

        public int[] AddinSaleFormatIds { get; set; }
    }
}
