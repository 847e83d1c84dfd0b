using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// A category a product can belong to, with the category's tags.
    /// </summary>
    public class CategoryInProductDTO : IWithIdentity
    {
        public CategoryInProductDTO()
        {
            Id = 0;
            Name = string.Empty;
            Tags = new string[0];
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string[] Tags { get; set; }
    }
}
