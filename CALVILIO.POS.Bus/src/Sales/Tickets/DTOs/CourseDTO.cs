/*
 * Describes one item of a course: its preparation order, product and family names, add-in and note
 * lists, and quantity.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class CourseDTO
    {
        /// <summary>
        /// Arrays start empty rather than null, so callers can enumerate Addins and Notes without a
        /// null check.
        /// </summary>
        public CourseDTO()
        {
            PreparationOrder = new PreparationOrderDTO();
            Product = string.Empty;
            Addins = new string[0];
            Family = string.Empty;
            Notes = new string[0];
            Quantity = 0;
        }

        public PreparationOrderDTO PreparationOrder { get; set; }
        public string Product { get; set; }
        public string[] Addins { get; set; }
        public string Family { get; set; }
        public string[] Notes { get; set; }
        public decimal Quantity { get; set; }
    }
}
