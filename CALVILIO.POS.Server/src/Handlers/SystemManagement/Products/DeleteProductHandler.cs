/*
 * Deletes one product together with the records that refer to it, then writes an audit event and
 * replies with an empty DeleteProductResponse. Process runs the deletions in a fixed order against
 * the repositories injected by the constructor. The private DeleteFormat helper handles each sale
 * format, emptying its customer special prices before removing it. The audit entry is registered
 * after all deletions, using the product object still held in memory.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class DeleteProductHandler : AutoCommitMessageHandler<DeleteProductRequest>
    {
        private readonly IProductRepository productRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IProductDataSheetRepository dataSheetRepository;
        private readonly IRegularSupplierRepository regularSupplierRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IDigitalMenuItemTextualInfoRepository textualInfoRepository;
        private readonly ICustomerSpecialPriceRepository specialPriceRepository;

        public DeleteProductHandler(IProductRepository productRepository, IAuditEventDAO auditory,
            ISaleFormatRepository saleFormatRepository, 
            IProductDataSheetRepository dataSheetRepository, 
            IRegularSupplierRepository regularSupplierRepository,
            IDigitalMenuItemTextualInfoRepository textualInfoRepository,
            ICustomerSpecialPriceRepository specialPriceRepository)
        {
            this.productRepository = productRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.dataSheetRepository = dataSheetRepository;
            this.regularSupplierRepository = regularSupplierRepository;
            this.textualInfoRepository = textualInfoRepository;
            this.specialPriceRepository = specialPriceRepository;
            this.auditory = auditory;
        }

        /// <summary>
        /// Looks up the product by request.Id once and reuses that same instance for every later
        /// lookup, for the format query after its own deletion and for the audit text.
        /// </summary>
        protected override AbstractMessage Process(DeleteProductRequest request)
        {
            var product = productRepository.FindById(request.Id);
            // Everything that refers to the product goes first: textual info, data sheet and
            // regular suppliers; its sale formats follow the product itself, as menus do.
            textualInfoRepository.DeleteBy(product);
            var dataSheet = dataSheetRepository.FindByProduct(product.Id);
            // A product may have no data sheet; Delete is only called when one was found.
            if (dataSheet != null)
                dataSheetRepository.Delete(dataSheet);
            regularSupplierRepository.FindByProductId(product.Id).Each(regularSupplierRepository.Delete);
            productRepository.Delete(product);
            // ToArray takes a snapshot of the formats before DeleteFormat starts deleting, so the
            // deletions do not run against a query result that is still being enumerated.
            saleFormatRepository.FindByProduct(product).ToArray().Each(DeleteFormat);

            // The message text is built from the in-memory product after it has been deleted, so
            // only the request and that object are needed here.
            auditory.Register(Audit.Event(AuditEventType.Product_Delete, request)
                .Text(Msg.MSG_PRODUCT_DELETED, Audit.String(product)));

            return new DeleteProductResponse();
        }

        /// <summary>
        /// Passes an empty sequence to UpdateBySaleFormatId for the customer special prices keyed
        /// by this format, then deletes the format; the price step always runs before the format is
        /// removed.
        /// </summary>
        private void DeleteFormat(SaleFormat format)
        {
            specialPriceRepository.UpdateBySaleFormatId(format.Id, Enumerable.Empty<CustomerSpecialPrice>());
            saleFormatRepository.Delete(format);
        }
    }
}
