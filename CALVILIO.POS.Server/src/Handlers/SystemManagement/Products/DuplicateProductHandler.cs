/*
 * Builds an unsaved copy of a product for the edit screen: it loads the product, maps it to a
 * ProductForEditionDTO, then strips or rewrites everything that belongs only to the source. Names
 * and texts are marked as copies. Each sale format name is marked again until it clashes neither
 * with a stored format nor with another format in the same DTO. Nothing is persisted; the
 * transaction is rolled back and the client receives the prepared DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class DuplicateProductHandler : AbstractMessageHandler<DuplicateProductRequest>
    {
        private readonly IProductRepository repository;
        private readonly IMapper<Product, ProductForEditionDTO> mapper;
        private readonly IProductLoader productLoader;

        public DuplicateProductHandler(IProductRepository repository, IMapper<Product, ProductForEditionDTO> mapper, IProductLoader productLoader)
        {
            this.repository= repository;
            this.mapper = mapper;
            this.productLoader = productLoader;
        }

        public override AbstractMessage Handle(DuplicateProductRequest message)
        {
            // Every read, including the per-format name checks through productLoader, happens
            // inside this transaction.
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var product = repository.FindProductById(message.Id);

                var dto = mapper.Map(product);

                // Identity, barcodes, stock level, last input date and price look-up code belong
                // to the source product, so they are reset instead of copied.
                dto.Id = 0;
                dto.Name = dto.Name.MarkAsCopy();
                dto.RegularBarcodes = [];
                dto.SizingAndColorBarcodes = [];
                dto.DataSheet.Text = dto.DataSheet.Text.GetCopyOfText();
                dto.GlobalStock = 0;
                dto.LastInputDate = null;
                dto.PriceLookUpCode = string.Empty;
                // A new ExtraInfo object is built holding only the copied Name and Text; any other
                // value the mapped one held is dropped.
                dto.ExtraInfo = new DigitalMenuItemExtraInfoForEditionDTO
                {
                    Name = dto.ExtraInfo.Name.GetCopyOfText(),
                    Text = dto.ExtraInfo.Text.GetCopyOfText()
                };

                foreach (var addin in dto.SaleFormats)
                {
                    TranslatableStringDTO saleFormatName = addin.Name.MarkAsCopy();
                    // The check against dto.SaleFormats also sees names already rewritten earlier
                    // in this loop, so two formats of the copy cannot end with the same name; if a
                    // marked name is taken, MarkAsCopy is applied again and the new name is
                    // checked again.
                    while (productLoader.FindSaleFormatByName(saleFormatName.DefaultValue) is not null ||
                           dto.SaleFormats.Any(x => x.Name.DefaultValue == saleFormatName.DefaultValue))
                    {
                        saleFormatName = saleFormatName.MarkAsCopy();
                    }
                    addin.Id = 0;
                    addin.Name = saleFormatName;
                    addin.Style.Text = addin.Style.Text.MarkAsCopy();
                    addin.DocumentText = addin.DocumentText.MarkAsCopy();
                    addin.PreparationText = addin.PreparationText.MarkAsCopy();
                }

                // Recipe parent, storage options and upcoming deliveries are tied to the source
                // product, so the copy starts with none.
                dto.Recipe.ParentId = 0;
                dto.RegularStorageOptions = [];
                dto.SizeAndColorStorageOptions = [];
                dto.UpcomingDeliveries = [];

                transaction.Rollback();

                return new DuplicateProductResponse { Data = dto };
            }
        }
    }
}
