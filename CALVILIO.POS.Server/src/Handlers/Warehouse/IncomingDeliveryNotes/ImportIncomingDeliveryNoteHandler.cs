/*
 * Turns an uploaded purchase file into editable delivery note lines without saving a note. The
 * parser reads the file in the requested format. GetLines then resolves each line's product by
 * barcode or id and skips lines it cannot use. For each line it keeps, it gets or creates the lot
 * and builds a line DTO with the product's purchase unit, VAT, size, color and supplier reference.
 * Repository and mapper calls reach GetLines as delegates, so the static method depends only on
 * the functions it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.Warehouse.IncomingDeliveryNotes
{
    public class ImportIncomingDeliveryNoteHandler : AutoCommitMessageHandler<ImportIncomingDeliveryNoteRequest>
    {
        private readonly IRegularSupplierRepository regularSupplierRepository;
        private readonly IProductRepository productRepository;
        private readonly IWarehouseProductParser parser;
        private readonly ILotRepository lotRepository;
        private readonly IMapper<Size, SizeDTO> sizeMapper;
        private readonly IMapper<Color, ColorDTO> colorMapper;
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitOfMeasurementMapper;

        public ImportIncomingDeliveryNoteHandler(
            IProductRepository productRepository,
            IWarehouseProductParser parser,
            ILotRepository lotRepository,
            IRegularSupplierRepository regularSupplierRepository,
            IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitOfMeasurementMapper,
            IMapper<Color, ColorDTO> colorMapper,
            IMapper<Size, SizeDTO> sizeMapper)
        {
            this.productRepository = productRepository;
            this.parser = parser;
            this.lotRepository = lotRepository;
            this.regularSupplierRepository = regularSupplierRepository;
            this.unitOfMeasurementMapper = unitOfMeasurementMapper;
            this.colorMapper = colorMapper;
            this.sizeMapper = sizeMapper;
            this.productRepository = productRepository;
        }

        protected override AbstractMessage Process(ImportIncomingDeliveryNoteRequest request)
        {
            var fileLines = parser.ParsePurchase(request.Format, request.FileContent);
            return new ImportIncomingDeliveryNoteResponse
            {
                Lines = GetLines(fileLines, productRepository.FindByBarcodeOrId, unitOfMeasurementMapper.Map, sizeMapper.Map, colorMapper.Map,
                    lotRepository.GetOrCreate, product => GetRegularSupplierReference(product, request.SupplierId))
            };
        }

        /// <summary>
        /// Returns the product's reference for the given supplier, or an empty string.
        /// SingleOrDefault returns null when the product has no regular supplier entry for that
        /// supplier, which gives an empty result, and it throws when there are two or more. The
        /// reference is taken for the product's purchase unit, and a missing reference also gives
        /// an empty result. Example: product 7 has entries for suppliers 3 and 5 and supplierId is
        /// 5, so the entry for 5 is chosen and its reference for the purchase unit is returned.
        /// </summary>
        private string GetRegularSupplierReference(Product product, int supplierId)
        {
            var regularSupplier = regularSupplierRepository
                .FindByProductId(product.Id)
                .SingleOrDefault(x => x.Supplier.Id == supplierId);
            if (regularSupplier == null)
                return string.Empty;
            var reference = regularSupplier.GetReference(product.PurchaseUnit.Id);
            if (reference != null)
                return reference.Reference;
            return string.Empty;
        }

        /// <summary>
        /// Builds one line DTO per usable file line, in file order. A line is dropped when no
        /// product matches its barcode or id, when the product is a menu or its origin is not
        /// Purchase, or when the product is sold by size and color but its barcode and description
        /// do not resolve to a size and color. Dropped lines leave no trace, so the result can be
        /// shorter than the input, and an empty file gives an empty array.
        /// </summary>
        public static IncomingDeliveryNoteLineForEditionDTO[] GetLines(
            PurchaseLineInFileDTO[] fileLines,
            Func<string, int, ProductBase> findProductByBarcodeOrId,
            Func<UnitOfMeasurement, UnitOfMeasurementDTO> mapUnit,
            Func<Size, SizeDTO> mapSize,
            Func<Color, ColorDTO> mapColor,
            Func<string, Product, Lot> getOrCreateLot,
            Func<Product, string> getSupplierReference)
        {
            var lines = new List<IncomingDeliveryNoteLineForEditionDTO>();
            foreach (var fileLine in fileLines)
            {
                var product = findProductByBarcodeOrId.Invoke(fileLine.Barcode, fileLine.ProductId);
                if (product == null || product.IsMenu || product.Origin != ProductOrigin.Purchase)
                    continue;
                // Products not sold by size and color keep Size.Null and Color.Null. For the
                // others, TryGetSizeAndColor sets both through its out parameters.
                var size = Size.Null;
                var color = Color.Null;
                if (product.IsSoldBySizeAndColor && !product.TryGetSizeAndColor(fileLine.Barcode, fileLine.Description, out size, out color))
                    continue;
                // The lot is fetched by the file's lot number through the delegate, which Process
                // wires to the lot repository's GetOrCreate. As<Product>() gives the Product form
                // of the found ProductBase.
                var lot = getOrCreateLot.Invoke(fileLine.LotNumber, product.As<Product>());
                // Id 0 marks a new line. Discounts start at zero and purchase conditions are not
                // applied. Price and quantity come straight from the file, both expressed in the
                // product's purchase unit.
                lines.Add(new IncomingDeliveryNoteLineForEditionDTO
                {
                    Product = new PurchasedProductDTO
                    {
                        Id = product.Id,
                        Name = product.Name,
                        Unit = mapUnit.Invoke(product.PurchaseUnit),
                        SurchargeRate = product.PurchaseVat.SurchargeRate,
                        VatId = product.PurchaseVat.Id,
                        VatRate = product.PurchaseVat.VatRate,
                        Color = mapColor.Invoke(color),
                        Size = mapSize.Invoke(size),
                        SupplierReference = getSupplierReference.Invoke(product.As<Product>()),
                    },
                    CashDiscount = 0,
                    DiscountPercentage = 0,
                    Id = 0,
                    PricePerPurchaseUnit = fileLine.UnitPrice,
                    QuantityInPurchaseUnit = fileLine.Quantity,
                    Lot = new LotInDocumentDTO { Id = lot.Id, Number = lot.Number },
                    HasPurchaseConditionApplied = false,
                });
            }
            return lines.ToArray();
        }
    }
}
