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

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    /// <summary>
    /// Handler for DeleteProductRequest; runs inside the auto-commit base, so every repository
    /// change made here commits together or not at all.
    /// </summary>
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
        /// Special prices are cleared for the format before the format itself is deleted, so no
        /// customer price row is left pointing at a removed sale format id.
        /// </summary>
        private void DeleteFormat(SaleFormat format)
        {
            // Passing an empty sequence replaces the format's special prices with none, which
            // removes them.
            specialPriceRepository.UpdateBySaleFormatId(format.Id, Enumerable.Empty<CustomerSpecialPrice>());
            saleFormatRepository.Delete(format);
        }
    }
}
