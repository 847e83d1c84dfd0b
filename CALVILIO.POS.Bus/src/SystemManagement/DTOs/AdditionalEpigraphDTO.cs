/*
 * Associates a category with an epigraph string; both start non-null, and the epigraph starts
 * empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AdditionalEpigraphDTO
    {
        public AdditionalEpigraphDTO()
        {
            Category = new CategoryInListDTO();
            Epigraph = string.Empty;
        }

        public CategoryInListDTO Category { get; set; }
        public string Epigraph { get; set; }
    }
}
