using System;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
 
using DomainException = CALVILIO.POS.Common.Exceptions.DomainException;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	/// <summary>
	/// Returns the product for a sale format, falling back to a placeholder product when the
	/// catalogue returns none.
	/// </summary>
	public class GetSaleableAsMainBySaleFormatIdHandler : AbstractMessageHandler<GetSaleableAsMainBySaleFormatIdRequest>
	{
		private readonly ICatalogueService catalogue;
		private readonly IPricedProductMapper mapper;
		
		public GetSaleableAsMainBySaleFormatIdHandler(ICatalogueService catalogue, IPricedProductMapper mapper)
		{
			this.catalogue = catalogue;
			this.mapper = mapper;
		}

		public override AbstractMessage Handle(GetSaleableAsMainBySaleFormatIdRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
                //
                // Si no me devuelve un QPricedProduct es porque el producto ni siquiera tiene formatos saleable
                // se ha creado ese producto sin addins con la idea de mostrarlo en la pedida para al menos poder
                // añadir algo al ticket (con el precio del producto pricedProduct) y asi poder mandarlo a la comanda
                // para que los cocineros lean las notas generales del ticket por si deciden no hacer la pizza y llamar al cliente
                //
                var sizeDTO = catalogue.GetSaleableAsMainBySaleFormatId(message.SaleFormatId, message.TicketId) ?? ProductWithoutAddins();
				// Mapping never receives null here, because the null-coalescing fallback above
				// always supplies a product.
				var response = new GetSaleableAsMainBySaleFormatIdResponse()
					{
						Product = mapper.MapAsMain(sizeDTO)
					};
				
				// The rollback is safe to do after mapping because the response holds only mapped
				// data.
				tx.Rollback();
				
				return response;
			}								
		}

        /// <summary>
        /// Builds the placeholder used when the sale format has no saleable product: id 0, empty
        /// names, zero price, VAT entry 1 named "Exento" at 0 rates, store origin.
        /// </summary>
        private PricedProduct ProductWithoutAddins()
        {
            // The argument order must match the PricedProduct constructor exactly; most of these
            // are positional flags, so a shift changes meaning without a compile error.
            return new PricedProduct(0, String.Empty, "", 0, 0, String.Empty, 0m, false, new Style(), new Vat(1, "Exento", 0m, 0m), null, null, null, false, false, false, null, null, 0, false, ProductPrintMode.Always, false, false, false, true, false, "", false, false, false, ProductOrigin.Inventory, "");
        }
    }
}
