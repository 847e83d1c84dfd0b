/*
 * Turns an uploaded purchase file into editable purchase order lines without saving anything.
 * Process parses the file content in the requested format into file lines. It then calls GetLines,
 * passing repository and mapper methods as delegates, plus a lambda that looks up the supplier
 * reference for the request's supplier. GetLines is static and depends only on those delegates, so
 * it can run with any lookup functions. File lines whose product is missing, is a menu, or does
 * not come from purchases are dropped silently. So are lines whose size and color cannot be
 * resolved for a product sold by size and color.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class ImportPurchaseOrderHandler : AutoCommitMessageHandler<ImportPurchaseOrderRequest>
    {
        private readonly IWarehouseProductParser parser;
        private readonly IRegularSupplierRepository regularSupplierRepository;
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;
        private readonly IProductRepository productRepository;
        private readonly IMapper<Size, SizeDTO> sizeMapper;
        private readonly IMapper<Color, ColorDTO> colorMapper;

        public ImportPurchaseOrderHandler(IWarehouseProductParser parser, IRegularSupplierRepository regularSupplierRepository, IMapper<UnitOfMeasurement , UnitOfMeasurementDTO > unitMapper, IProductRepository productRepository, IMapper<Size , SizeDTO > sizeMapper, IMapper<Color , ColorDTO > colorMapper)
        {
            this.parser = parser;
            this.regularSupplierRepository = regularSupplierRepository;
            this.unitMapper = unitMapper;
            this.productRepository = productRepository;
            this.sizeMapper = sizeMapper;
            this.colorMapper = colorMapper;
        }

        protected override AbstractMessage Process(ImportPurchaseOrderRequest request)
        {
            var fileLines = parser.ParsePurchase(request.Format, request.FileContent);
            // The supplier reference comes from the regular-supplier record for this product and
            // the request's supplier, read for the product's purchase unit. A missing record or
            // reference yields an empty string through ?. and ??.
            return new ImportPurchaseOrderResponse
            {
                Lines = GetLines(fileLines, productRepository.FindByBarcodeOrId, unitMapper.Map, sizeMapper.Map, colorMapper.Map,
                    product => regularSupplierRepository.FindBy(product.Id, request.SupplierId)?.GetReference(product.PurchaseUnit.Id)?.Reference ?? string.Empty)
            };
        }

        /// <summary>
        /// Output keeps the order of the file lines that pass the filters. For example, a file of
        /// three lines where one barcode matches no product and one matches a menu yields a single
        /// DTO.
        /// </summary>
        public static PurchaseOrderLineForEditionDTO[] GetLines(IEnumerable<PurchaseLineInFileDTO> fileLines, Func<string, int, ProductBase> findProductByBarcodeOrId, Func<UnitOfMeasurement, UnitOfMeasurementDTO> mapUnit, Func<Size, SizeDTO> mapSize, Func<Color, ColorDTO> mapColor,  Func<Product , string > getSupplierReference)
        {
            var lines = new List<PurchaseOrderLineForEditionDTO>();
            foreach (var fileLine in fileLines)
            {
                // Both the barcode and the product id from the file line go to the lookup, which
                // decides how to use them. A null result drops the line.
                var product = findProductByBarcodeOrId(fileLine.Barcode, fileLine.ProductId);
                if(product != null && !product.IsMenu && product.Origin == ProductOrigin.Purchase)
                { 
                    // These defaults are used as they are for products not sold by size and color.
                    // For the others, TryGetSizeAndColor's out values replace them.
                    var size = Size.Null;
                    var color = Color.Null;
                    // The || short-circuits, so TryGetSizeAndColor only runs for size-and-color
                    // products. A failed match drops the line.
                    if(!product.IsSoldBySizeAndColor || product.TryGetSizeAndColor(fileLine.Barcode , fileLine.Description , out size , out color))
                    { 
                        // Only the price per purchase unit and the ordered quantity come from the
                        // file. VAT id, VAT rate and surcharge rate come from the product's
                        // purchase VAT. Discounts and delivered quantity start at zero, and no
                        // purchase condition is marked as applied.
                        lines.Add(new PurchaseOrderLineForEditionDTO { Product = new PurchasedProductDTO { Id = product.Id, Name = product.Name, Unit = mapUnit(product.PurchaseUnit), SurchargeRate = product.PurchaseVat.SurchargeRate, VatId = product.PurchaseVat.Id, VatRate = product.PurchaseVat.VatRate, Color = mapColor(color), Size = mapSize(size), SupplierReference = getSupplierReference(product.As<Product>()) },
                        CashDiscount = 0,
                        DiscountPercentage = 0,
                        Id = 0,
                        PricePerPurchaseUnit = fileLine.UnitPrice,
                        OrderedQuantityInPurchaseUnit = fileLine.Quantity,
                        DeliveredQuantityInPurchaseUnits = 0,
                        HasPurchaseConditionApplied = false
                        });
                    }
                }
            }
            return lines.ToArray();
        }
    }
}
