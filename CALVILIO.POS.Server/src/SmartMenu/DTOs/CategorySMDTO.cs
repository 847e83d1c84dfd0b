namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// A menu category; ChildrenIds are the ids of its items, in display order.
	/// </summary>
	public class CategorySMDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int[] ChildrenIds { get; set; }

        public bool ShowInHome { get; set; }

        public byte[] Image { get; set; }

        public CategoryScheduleSMDTO[] Schedules { get; set; }
    }
}
