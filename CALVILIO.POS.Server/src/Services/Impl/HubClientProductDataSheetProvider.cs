/*
 * Fetches product data sheets and their texts from the central hub by sending request messages
 * through the remote hub proxy. The single-product lookup reuses the request for several products.
 */
using System.Collections.Generic;
using System.Linq;
using Castle.Core;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services.Impl
{
    [Transient]
    public class HubClientProductDataSheetProvider : IProductDataSheetProvider
    {
        private readonly IMessageFactory messageFactory;
        private readonly IRemoteHubProxy proxy;

        public HubClientProductDataSheetProvider(IMessageFactory messageFactory, IRemoteHubProxy proxy)
        {
            this.messageFactory = messageFactory;
            this.proxy = proxy;
        }

        public ProductDataSheetDTO GetDataSheet(int productId)
        {
            var result = this.GetDataSheets(productId.AsArray());
            // SingleOrDefault returns the one sheet, falls back to a new empty DTO when the hub
            // returns none, and throws if more than one comes back.
            return (result.SingleOrDefault() ?? new ProductDataSheetDTO());
        }

        public ProductDataSheetDTO[] GetDataSheets(int[] productIds)
        {
            var request = this.messageFactory.Create<GetProductDataSheetsRequest>();
            request.ProductIds = productIds;
            var response = this.proxy.Process(request).As<GetProductDataSheetsResponse>();

            return response.DataSheets;
        }

        public IDictionary<int, string> GetTextsFrom(int[] productIds)
        {
            var request = this.messageFactory.Create<GetProductsDataSheetTextRequest>();
            request.ProductIds = productIds;
            var response = this.proxy.Process(request).As<GetProductsDataSheetTextResponse>();
            // Returns the hub's id-to-text dictionary exactly as it was received.
            return response.Texts;
        }
    }
}
