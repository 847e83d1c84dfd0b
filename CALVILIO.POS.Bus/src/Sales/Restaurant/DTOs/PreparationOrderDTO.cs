using CALVILIO.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    /// <summary>
    /// A preparation order (course) and its priority.
    /// </summary>
    public class PreparationOrderDTO : IWithIdentity
    {
        public PreparationOrderDTO()
        {
            Id = 0;
            Name = string.Empty;
            Priority = 0;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
    }
}
