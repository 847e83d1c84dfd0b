/*
 * Turns an uploaded file into stock change lines for the edit form. The parser reads the file
 * content in the requested format. GetLines then resolves each file line to a product, a size and
 * color variant, and a lot, and prices it at the given warehouse. Process passes the repository
 * lookups and mappers in as delegates, so the static GetLines depends only on the functions it
 * receives. The lines are returned rather than stored, though lots are obtained through
 * GetOrCreate.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;
using ColorDTO = CALVILIO.POS.Bus.SystemManagement.DTOs.ColorDTO;
using SizeDTO = CALVILIO.POS.Bus.SystemManagement.DTOs.SizeDTO;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class ImportStockChangeHandler : AutoCommitMessageHandler<ImportStockChangeRequest>
{
    private readonly IProductRepository productRepository;
    private readonly ILotRepository lotRepository;
    private readonly IWarehouseProductParser parser;
    private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;
    private readonly IMapper<Size, SizeDTO> sizeMapper;
    private readonly IMapper<Color, ColorDTO> colorMapper;

    public ImportStockChangeHandler(IWarehouseProductParser parser, IProductRepository productRepository, ILotRepository lotRepository,
        IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper, IMapper<Size, SizeDTO> sizeMapper,
        IMapper<Color, ColorDTO> colorMapper)
    {
        this.parser = parser;
        this.productRepository = productRepository;
        this.lotRepository = lotRepository;
        this.unitMapper = unitMapper;
        this.sizeMapper = sizeMapper;
        this.colorMapper = colorMapper;
    }

    protected override AbstractMessage Process(ImportStockChangeRequest request)
    {
        var fileLines = parser.ParseStockChange(request.Format, request.FileContent);
        return new ImportStockChangeResponse
        {
            Lines = GetLines(request.WarehouseId, fileLines, productRepository.FindByBarcodeOrId, unitMapper.Map, sizeMapper.Map, colorMapper.Map, lotRepository.GetOrCreate)
        };
    }

    /// <summary>
    /// Unusable lines are skipped without any error, so the result can be shorter than the file and
    /// is empty for an empty file. The order of the file's lines is kept.
    /// </summary>
    public static StockChangeLineForEditionDTO[] GetLines(int warehouseId, IEnumerable<StockChangeLineInFileDTO> fileLines,
        Func<string, int, ProductBase> findProductByBarcodeOrId,
        Func<UnitOfMeasurement, UnitOfMeasurementDTO> mapUnit, Func<Size, SizeDTO> mapSize, Func<Color, ColorDTO> mapColor,
        Func<string, Product, Lot> getOrCreateLot)
    {
        var lines = new List<StockChangeLineForEditionDTO>();
        foreach (var line in fileLines)
        {
            // The lookup gets both the barcode and the product id from the file line.
            var product = findProductByBarcodeOrId(line.Barcode, line.ProductId);
            // A line is skipped when no product is found, when the product is a menu or an
            // automatically generated recipe product, or when its stock control mode is anything
            // but Yes.
            if (product is null || product.IsMenu || product.Origin == ProductOrigin.RecipeAuto ||
                product.StockControlMode != StockControlMode.Yes)
            {
                continue;
            }

            var size = Size.Null;
            var color = Color.Null;
            // Products sold by size and color must resolve a variant from the barcode and
            // description, or the line is dropped. Other products keep Size.Null and Color.Null.
            if (product.IsSoldBySizeAndColor)
            {
                if (!product.TryGetSizeAndColor(line.Barcode, line.Description, out size, out color))
                {
                    continue;
                }
            }

            // The lot is looked up, or created, from the file's lot number for the product viewed
            // as a Product.
            var lot = getOrCreateLot(line.LotNumber, product.As<Product>());
            // Line Id 0 marks the line as new. TotalCostPrice is the warehouse cost times the
            // quantity times the stock unit's UnitToBaseFactor. For example, cost 2.5, quantity 4
            // and factor 12 give 120.
            lines.Add(new StockChangeLineForEditionDTO()
            {
                Product = new StockedProductDTO()
                {
                    Id = product.Id,
                    Name = product.Name,
                    CostPrice = product.GetCostPrice(warehouseId),
                    Unit = mapUnit(product.As<Product>().StockUnit),
                    Color = mapColor(color),
                    Size = mapSize(size),
                },
                Id = 0,
                Quantity = line.Quantity,
                TotalCostPrice = product.GetCostPrice(warehouseId) * line.Quantity * product.As<Product>().StockUnit.UnitToBaseFactor,
                Lot = new LotInDocumentDTO() { Id = lot.Id, Number = lot.Number },
            });
        }

        return lines.ToArray();
    }
}
