/*
 * Checks a lot edit DTO and returns every problem as a notification message instead of throwing.
 * The checks cover an empty lot number, a missing product, a number that another lot of the same
 * product already uses, and a packing date later than the expiration date. The messages array is
 * empty when every check passes.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class ValidateLotHandler : AutoCommitMessageHandler<ValidateLotRequest>
    {
        private readonly ILotSearchService service;
        private readonly IProductRepository productRepository;

        public ValidateLotHandler(ILotSearchService service, IProductRepository productRepository)
        {
            this.service = service;
            this.productRepository = productRepository;
        }

        protected override AbstractMessage Process(ValidateLotRequest request)
        {
            var messages = new List<NotificationMessageDTO>();

            // An unknown product is replaced by a new Product, so the product-empty check below
            // reports it rather than throwing.
            var product = productRepository.FindProductById(request.Data.Product.Id) ?? new Product();

            // Lots are keyed on the stock product when one exists, matching how SaveLotHandler
            // assigns lot.Product.
            var productId = product.StockProduct?.Id ?? product.Id;
            if (string.IsNullOrEmpty(request.Data.Number))
            {
                messages.Add(new NotificationMessageDTO
                {
                    MessageText = Localize.Text(Res.Msg.MSG_LOT_NUMBER_CANNOT_BE_EMPTY),
                    PropertyName = nameof(request.Data.Number)
                });
            }

            if (productId == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    MessageText = Localize.Text(Res.Msg.MSG_LOT_PRODUCT_CANNOT_BE_EMPTY),
                    PropertyName = nameof(request.Data.Product)
                });
            }

            // This is an exact-number search across all warehouses. Any hit with a different id
            // counts as a duplicate. For a new lot with id zero, any hit at all counts. The search
            // runs even if the earlier checks failed.
            if (service.Search(productId, Maybe<int>.Empty, request.Data.Number, true)
                .Any(x => x.Id != request.Data.Id))
            {
                messages.Add(new NotificationMessageDTO
                {
                    MessageText = Localize.Text(Res.Msg.MSG_LOT_NUMBER_AND_PRODUCT_MUST_BE_UNIQUE, request.Data.Product.Name),
                    PropertyName = nameof(request.Data.Number)
                });
            }

            // Dates are compared only when both are controlled. Equal dates pass, for example
            // packing and expiration on the same day.
            if (request.Data.ControlExpirationDate && request.Data.ControlPackingDate)
            {
                var packing = request.Data.PackingDate;
                var expiration = request.Data.ExpirationDate;
                if (packing > expiration)
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        MessageText = Localize.Text(Res.Msg.MSG_LOT_EXPIRATION_DATE_MUST_BE_GREATER_OR_EQUAL_THAN_PACKING_DATE),
                        PropertyName = nameof(request.Data.ExpirationDate)
                    });
                }
            }

            return new ValidateLotResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages.ToArray()
                }
            };
        }
    }
}
