/*
 * Carries a product tag's id, name, image id and raw image bytes. ImageContent starts as an empty
 * array rather than null, and ImageId starts as Guid.Empty.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ProductTagDTO
    {
        #region Constructors
        public ProductTagDTO()
        {
            Id = 0;
            Name = string.Empty;
            ImageId = Guid.Empty;
            ImageContent = Array.Empty<byte>();
        }
        #endregion

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        public Guid ImageId { get; set; }
        public byte[] ImageContent{ get; set; }
        #endregion
    }
}
