using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Product tag data for lists, holding an id, a name and image bytes. The image bytes start as
    /// a zero-length array, and this type has no image id.
    /// </summary>
    public class ProductTagInListDTO : IWithIdentity
    {
        public ProductTagInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            ImageContent = new byte[0];
        }

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        public byte[] ImageContent { get; set; }
        #endregion
    }
}
