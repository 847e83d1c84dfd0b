/*
 * Holds an id, product name, quantity and shrink percentage.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RelatedRecipeItemDTO
    {
        /// <summary>
        /// The only constructor takes all four values and stores them as given, nulls included;
        /// there is no parameterless form.
        /// </summary>
        public RelatedRecipeItemDTO(int id, string productName, decimal quantity, decimal shrinkPercentage)
        {
            Id = id;
            ProductName = productName;
            Quantity = quantity;
            ShrinkPercentage = shrinkPercentage;
        }

        public int     Id               { get; set; }
        public string  ProductName      { get; set; }
        public decimal Quantity         { get; set; }
        public decimal ShrinkPercentage { get; set; }
    }
}
