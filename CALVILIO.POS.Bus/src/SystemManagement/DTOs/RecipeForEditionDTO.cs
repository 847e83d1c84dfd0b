/*
 * Holds a recipe for editing, with the parent id, ingredient items, notes and a unit. It starts
 * with ParentId 0, no items, empty notes and an empty unit.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RecipeForEditionDTO
    {
        #region Constructors
        public RecipeForEditionDTO()
        {
            ParentId = 0;
            RecipeItems = new RecipeItemDTO[0];
            Notes = string.Empty;
            Unit = new UnitOfMeasurementDTO();
        }
        #endregion

        #region Properties
        public int ParentId { get; set; }
        public RecipeItemDTO[] RecipeItems { get; set; }
        public string Notes { get; set; }
        public UnitOfMeasurementDTO Unit { get; set; }
        #endregion
    }
}
