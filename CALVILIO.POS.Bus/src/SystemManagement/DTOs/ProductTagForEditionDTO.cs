using CALVILIO.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Product tag data for editing: id, name, image bytes and image id. All start empty, with
    /// ImageContent as a zero-length array and ImageId as Guid.Empty.
    /// </summary>
    public class ProductTagForEditionDTO : IWithIdentity
    {
        #region Constructors
        public ProductTagForEditionDTO()
        {
            Id = 0;
            Name = string.Empty;
            ImageContent = new byte[0];
            ImageId = Guid.Empty;
        }
        #endregion

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        public byte[] ImageContent { get; set; }
        public Guid ImageId { get; set; }
        #endregion
    }
}
