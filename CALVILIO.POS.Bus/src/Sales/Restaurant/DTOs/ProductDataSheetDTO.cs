/*
 * A product's data sheet: text, an image id with the image bytes, and the product id. A fresh one
 * has empty text, Guid.Empty, a zero-length byte array and id 0.
 */
using CALVILIO.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ProductDataSheetDTO
    {
        public ProductDataSheetDTO()
        {
            Text = string.Empty;
            ImageId = Guid.Empty;
            ImageContent = Array.Empty<byte>();
            ProductId = 0;
        }

        public string Text { get; set; }

        public Guid ImageId { get; set; }

        public byte[] ImageContent { get; set; }

        public int ProductId { get; set; }
    }
}
