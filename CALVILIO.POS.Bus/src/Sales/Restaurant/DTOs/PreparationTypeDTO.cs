/*
 * Id and name of a preparation type for restaurant sales, with the same fields as
 * PreparationTypeInListDTO, starting at 0 and empty.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    /// <summary>
    /// A preparation type.
    /// </summary>
    public class PreparationTypeDTO : IWithIdentity
    {
        public PreparationTypeDTO()
        {
            Id = 0;
            Name = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
