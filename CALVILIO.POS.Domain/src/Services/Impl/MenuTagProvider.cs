/*
 * Finds the tag of the menu a ticket line belongs to. It follows the line's owner to its sale
 * format, the sale format to its product id, and that id to a menu. Lines that are not menu
 * headers, a missing sale format and a missing menu all yield an empty string rather than null.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class MenuTagProvider : IMenuTagProvider
    {
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IProductRepository productRepository;

        public MenuTagProvider(ISaleFormatRepository saleFormatRepository, IProductRepository productRepository)
        {
            this.saleFormatRepository = saleFormatRepository;
            this.productRepository = productRepository;
        }

        public string Get(TicketLine line)
        {
            if (line.Type != SoldProductType.MenuHeader)
            {
                return "";
            }

            // A menu header line must have an owner, because the owner's product SaleFormatId
            // drives the lookup below.
            Check.Require(line.Owner != null, "Una línea de tipo menú debe tener un header");

            var saleFormat = saleFormatRepository.FindById(line.Owner.Product.SaleFormatId);
            if (saleFormat == null)
            {
                return "";
            }

            var menu = productRepository.FindMenuById(saleFormat.Product.Id);
            if (menu == null)
            {
                return "";
            }

            return menu.Tag;
        }
    }
}
