/*
 * Exports standard products, marked with discriminator "P", through the same ProductBaseExporter
 * pipeline used for menus. The override copies flags and preparation times from the sale format
 * and its product with AsFound, and sets the menu-only tag and groups to NotFound. It builds cost
 * prices from the warehouses passed in: one entry per warehouse, plus a single headline cost whose
 * source depends on the product's cost price mode.
 */
using System.Linq;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.IntegrationServices.Impl;

public class ProductExporter<TDocument> : ProductBaseExporter<TDocument>
{
    public ProductExporter(IModelWriter<TDocument> writer,
                           IObjectPersister<ServerSettings> settingsStore,
                           IDisplayOrderDAO displayDAO)
        : base(writer, settingsStore, displayDAO)
    {
    }

    protected override string ElementName => "Products";

    protected override string ProductTypeDiscriminator => "P";

    protected override void ConfigureProductAndMenuProperties(ProductModel model,
                                                              SaleFormat saleFormat,
                                                              CALVILIO.POS.Domain.Warehouse.Warehouse[] warehouses)
    {
        model.IsSoldByWeight = saleFormat.Product.IsSoldByWeight
                                    .AsFound(nameof(model.IsSoldByWeight));
        // Only ProductPrintMode.Always maps to true. Every other print mode exports false.
        model.PrintWhenPriceIsZero = (saleFormat.Product.PrintMode == ProductPrintMode.Always)
                                    .AsFound(nameof(model.PrintWhenPriceIsZero));
        model.SaleableAsAddin = saleFormat.SaleableAsAddin
                                    .AsFound(nameof(model.SaleableAsAddin));
        model.AskForPreparationNotes = saleFormat.Product.AskForPreparationNotes
                                    .AsFound(nameof(model.AskForPreparationNotes));
        model.AskForAddins = saleFormat.AskForAddins
                                    .AsFound(nameof(model.AskForAddins));
        model.PreparationTimeInMinutes = saleFormat.PreparationTimeInMinutes
                                    .AsFound(nameof(model.PreparationTimeInMinutes));
        model.PreparationTimeWarningMinutes = saleFormat.PreparationTimeWarningMinutes
                                    .AsFound(nameof(model.PreparationTimeWarningMinutes));
        
        // we only export this values for standard products (not for menus)
        model.Tag = XOptionalNullable<string>.NotFound(nameof(model.Tag));
        model.MenuGroups = XOptionalNullable<ProductMenuGroupModel[]>.NotFound(nameof(model.MenuGroups));
        
        // One entry is made per warehouse, in the order given. An empty warehouses array gives an
        // empty CostPrices array.
        model.CostPrices = warehouses.Select(x => new ProductCostPriceModel { WarehouseId = x.Id, CostPrice = saleFormat.Product.GetCostPrice(x.Id) })
                                    .ToArray()
                                    .AsFound(nameof(model.CostPrices));

        // In Global mode the single cost is read through the first warehouse's id, so an empty
        // warehouses array makes First throw InvalidOperationException. Any other mode exports
        // AvgCostPrice instead.
        model.CostPrice = (saleFormat.Product.CostPriceMode == CALVILIO.POS.Common.Warehouse.CostPriceMode.Global)
                                     ? XOptionalNullable<decimal>.Found(nameof(model.CostPrice), saleFormat.Product.GetCostPrice(warehouses.First().Id))
                                     : XOptionalNullable<decimal>.Found(nameof(model.CostPrice), saleFormat.Product.AvgCostPrice);
    }
}
