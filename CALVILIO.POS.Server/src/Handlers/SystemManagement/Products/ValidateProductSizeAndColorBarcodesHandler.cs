/*
 * Checks the barcodes a product is about to receive. Regular and size-and-color barcodes are
 * trimmed, and products already owning any of them are loaded. Each size-and-color barcode is then
 * reported if another product holds it or if it appears more than once among all submitted
 * barcodes. ValidateBarcodes is public and static, working on plain arrays without the loader, and
 * each message points at the SizeAndColorBarcodes[i].Value property.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class ValidateProductSizeAndColorBarcodesHandler : AutoCommitMessageHandler<ValidateSizeAndColorBarcodesRequest>
    {
        private readonly IProductLoader loader;

        public ValidateProductSizeAndColorBarcodesHandler(IProductLoader loader)
        {
            this.loader = loader;
        }


        protected override AbstractMessage Process(ValidateSizeAndColorBarcodesRequest message)
        {
            // Trimming happens before both the lookup and the checks, so " A1" and "A1" count as
            // the same barcode.
            string[] regularBarcodes = message.RegularBarcodes.Select(x => x.Trim()).ToArray();
            string[] barcodes = message.SizeAndColorBarcodes.Select(x => x.Value.Trim()).ToArray();
            // This combined array only feeds the loader query; ValidateBarcodes builds its own
            // from the two arrays it receives.
            string[] allBarcodes = regularBarcodes.Concat(message.SizeAndColorBarcodes.Select(x => x.Value.Trim())).ToArray();

            ProductWithBarcodeDTO[] products = loader.FindByBarcodes(allBarcodes);
            IEnumerable<NotificationMessageDTO> validationMessages = ValidateBarcodes(products, message.ProductId, regularBarcodes, barcodes);

            return new ValidateSizeAndColorBarcodesResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = validationMessages.ToArray(),
                },
            };
        }

        public static IEnumerable<NotificationMessageDTO> ValidateBarcodes(ProductWithBarcodeDTO[] existingProducts, int productId, string[] regularBarcodes, string[] sizeAndColorBarcodes)
        {
            var messages = new List<NotificationMessageDTO>();
            //Se unen todos los códigos de barra porque es posible hacer una validación de códigos únicos.
            string[] allBarcodes = regularBarcodes.Concat(sizeAndColorBarcodes).ToArray();

            if (!allBarcodes.Any())
                return messages;

            for (int i = 0; i < sizeAndColorBarcodes.Length; i++)
            {
                string barcode = sizeAndColorBarcodes[i];

                // The comparison with existing products ignores case, so a stored "ab12" matches a
                // submitted "AB12". A barcode owned by the same productId is not reported.
                ProductWithBarcodeDTO existingBarcode = existingProducts.FirstOrDefault(x => x.Barcode.ToLower() == barcode.ToLower());

                if (existingBarcode != null && existingBarcode.Id != productId)
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "SizeAndColorBarcodes[{0}].Value".F(i),
                        MessageText = Localize.Text(Msg.MSG_PRODUCT_BARCODE_SHOULD_NOT_BE_CONTAINED_IN_OTHER_PRODUCTS, barcode, existingBarcode.Name)
                    });

                // The duplicate count compares exactly, is case-sensitive and includes the barcode
                // itself, so a count above 1 means a repeat. Example: regular ["X"] and
                // size-and-color ["X","Y"] flags index 0 only. A single barcode can receive both
                // messages.
                if (allBarcodes.Count(x => x == barcode) > 1)
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "SizeAndColorBarcodes[{0}].Value".F(i),
                        MessageText = Localize.Text(Msg.MSG_DUPLICATED_BARCODE, barcode)
                    });
            }


            return messages;

        }
    }
}
