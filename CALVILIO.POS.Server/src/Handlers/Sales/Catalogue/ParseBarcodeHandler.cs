/*
 * Turns a scanned barcode into products for a ticket by trying three readings in order: a coupon
 * code, a product barcode, and finally a scale-system ticket. Process chains the three lookups
 * with the null-coalescing operator, so the first non-null response wins. The coupon and product
 * lookups return null when the code is not theirs. The scale-ticket lookup comes last and throws
 * when it finds nothing. A coupon that is found but consumed, refunded, invalid or unsaleable
 * throws at once instead of falling through. Transactions are left to the AutoCommitMessageHandler
 * base class.
 */
using System.Linq;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.ScaleSystem;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using DomainException = CALVILIO.POS.Common.Exceptions.DomainException;
using System;
 
namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue
{
	public class ParseBarcodeHandler : AutoCommitMessageHandler<ParseBarcodeRequest>
	{
		private readonly ICatalogueService catalogue;
        /// <summary>
        /// Maps priced products to ProductForSaleDTO in all three kinds of response.
        /// </summary>
        private readonly IMapper<PricedProduct, ProductForSaleDTO> mapper;
		private readonly IScaleSystemBarcodeProcessor processor;
	    private readonly ICouponRepository couponRepository;
	    private readonly IPosRepository posRepository;
	    private readonly IProductRepository productRepository;
	    /// <summary>
	    /// Used only by the product branch, to report which size the scanned barcode stands for.
	    /// </summary>
	    private readonly IMapper<Size, SizeDTO> sizeMapper;
		
	    /// <summary>
	    /// Used only by the product branch, to report which colour the scanned barcode stands for.
	    /// </summary>
	    private readonly IMapper<Color, ColorDTO> colorMapper;
	    public ParseBarcodeHandler(ICatalogueService catalogue,
            IMapper<PricedProduct, ProductForSaleDTO> mapper,
	        IScaleSystemBarcodeProcessor processor, ICouponRepository couponRepository,
	        IPosRepository posRepository, IProductRepository productRepository, IMapper<Size, SizeDTO> sizeMapper, IMapper<Color, ColorDTO> colorMapper)
		{
			this.catalogue = catalogue;
			this.processor = processor;
			this.couponRepository = couponRepository;
			this.posRepository = posRepository;
			this.productRepository = productRepository;
			this.sizeMapper = sizeMapper;
			this.colorMapper = colorMapper;
			this.mapper = mapper;
		}

		/// <summary>
		/// Trying coupons first means a code that is both a coupon and a product barcode is treated
		/// as a coupon. A DomainException from the coupon check stops the chain, so the product and
		/// scale lookups never run.
		/// </summary>
		protected override AbstractMessage Process(ParseBarcodeRequest request)
		{
		    return GetResponseForCoupon(request) ?? GetResponseForProduct(request) ?? GetResponseForScaleTicket(request);
		}


	    /// <summary>
	    /// Last fallback: the scale-system processor decodes the barcode into one or more products
	    /// with quantities.
	    /// </summary>
	    private ParseBarcodeResponse GetResponseForScaleTicket(ParseBarcodeRequest request)
	    {
	        var isFromScaleSystem = false;

	        // The out flag from the processor is copied into ScaleTicketWasAlreadyRead, while
	        // IsScaleTicketBarcode is always true in this branch.
	        var qProducts = processor.Process(request.Barcode, request.TicketId, out isFromScaleSystem);

	        // Reaching this point with an empty result means no reading matched. This is the only
	        // place where an unknown barcode turns into the "no product with this barcode" error.
	        if (qProducts.Length == 0)
	        {
	            throw new DomainException(Localize.Text(Res.Msg.MSG_THERE_IS_NOT_PRODUCT_WITH_SPECIFIED_BARCODE, request.Barcode));
	        }

	        // Each decoded entry keeps its own quantity, whereas the coupon and product branches
	        // send a null quantity.
	        return new ParseBarcodeResponse()
	                   {
	                       Result = new ParseBarcodeResultDTO()
	                                    {
	                                        Products = qProducts.Select(x => new ParsedBarcodeProductDTO()
	                                                                             {
	                                                                                 Product = mapper.Map(x.Product),
	                                                                                 Quantity = x.Quantity
	                                                                             }).ToArray(),
	                                        IsScaleTicketBarcode = true,
	                                        ScaleTicketWasAlreadyRead = isFromScaleSystem
	                                    }
	                   };
	    }

	    /// <summary>
	    /// Returns null when the catalogue has no saleable product for the barcode on this ticket,
	    /// letting Process fall through to the scale-ticket reading.
	    /// </summary>
	    private ParseBarcodeResponse GetResponseForProduct(ParseBarcodeRequest request)
	    {
	        var product = catalogue.GetSaleableAsMainByBarcode(request.Barcode, request.TicketId);
	        if (product == null)
	        {
	            return null;
	        }

	        // The full product is loaded to find which of its sizing-and-colour barcodes equals
	        // the scanned text exactly. SingleOrDefault yields null when none matches and throws
	        // if two of them share the value.
	        var productBarcode = this.productRepository.FindById(product.Id).GetSizingAndColorBarcodes().SingleOrDefault(x => x.Value == request.Barcode);

	        // When no barcode matches, the size falls back to Size.Null and the colour to
	        // Color.Null. The colour also falls back when the matching barcode has no colour, so
	        // the size and colour mappers never receive null.
	        var size = productBarcode?.Size ?? CALVILIO.POS.Domain.Catalogue.Size.Null;
	        var color = productBarcode == null ? CALVILIO.POS.Domain.Catalogue.Color.Null : (productBarcode.Color ?? CALVILIO.POS.Domain.Catalogue.Color.Null);

	        return new ParseBarcodeResponse()
                       {
                           Result = new ParseBarcodeResultDTO()
                                        {
                                            Products = new ParsedBarcodeProductDTO()
                                                           {
                                                               Product = mapper.Map(product),
                                                               Quantity = null,
                                                               Size = sizeMapper.Map(size),
                                                               Color = colorMapper.Map(color)
                                                           }.AsArray(),
                                            IsScaleTicketBarcode = false,
                                            ScaleTicketWasAlreadyRead = false
                                        }
                       };
	    }        
        
		/// <summary>
		/// Sender.PosId is read with .Value unguarded, so the request must come from a point of
		/// sale. That point of sale's business day is the date the coupon is validated against.
		/// </summary>
		private ParseBarcodeResponse GetResponseForCoupon(ParseBarcodeRequest request)
		{
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);
			var product = GetProductByCoupon(request.Barcode, request.TicketId, pos.GetBusinessDay());
			
			if (product == null)
			{
				return null;
			}

			var productDTO = mapper.Map(product);
			// Only this branch sets CouponCode, and it stores the scanned text unchanged.
			productDTO.CouponCode = request.Barcode;

			return new ParseBarcodeResponse()
            {
                Result = new ParseBarcodeResultDTO()
                {
                    Products = new ParsedBarcodeProductDTO()
                    {
                        Product = productDTO,
                        Quantity = null
                    }.AsArray(),
                    IsScaleTicketBarcode = false,
                    ScaleTicketWasAlreadyRead = false
                }
            };
		}

        /// <summary>
        /// Returns null only when the code is not a product-bound coupon. Once the coupon is known
        /// and tied to a sale format, every problem throws instead.
        /// </summary>
        private PricedProduct GetProductByCoupon(string barcode, int ticketId, DateTime businessDay)
		{
			var coupon = this.couponRepository.FindByCode(barcode);

            if (coupon == null)
            {
                return null;
            }

            // A coupon with no ConsumedBy sale format is not treated as a coupon barcode here.
            // Returning null lets the chain continue with the product lookup.
            if (coupon.Settings.ConsumedBy == null)
            {
                return null;
            }
			
			// The checks run in a fixed order: consumed, then refunded, then validity for the
			// business day. A coupon that is both consumed and refunded therefore reports
			// "consumed".
			if (coupon.IsConsumed)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_COUPON_IS_CONSUMED, coupon.Code));
            }

            if (coupon.IsRefunded)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_COUPON_IS_REFUNDED, coupon.Code));
            }

            String errorMessage;

            // IsValid supplies its own error text through the out parameter, and that text is
            // thrown as is.
            if (!coupon.IsValid(businessDay, out errorMessage))
            {
                throw new DomainException(errorMessage);
            }

            var saleFormat = coupon.Settings.ConsumedBy;

			// Among the product's saleable formats for this ticket, only the one whose
			// SaleFormatId equals the coupon's ConsumedBy id is accepted.
			var product = catalogue.GetSaleableAsMainFormatsByProduct(saleFormat.Product.Id, ticketId).SingleOrDefault(x => x.SaleFormatId == coupon.Settings.ConsumedBy.Id);

            // The coupon's format is not saleable for this ticket, so a not-saleable error naming
            // the coupon code is thrown rather than falling through.
            if (product == null)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_COUPON_FORMAT_NOT_SALEABLE, coupon.Code));
            }

            return product;			
		}

    }
}
