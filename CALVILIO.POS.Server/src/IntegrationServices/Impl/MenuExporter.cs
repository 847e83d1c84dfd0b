/*
 * Exports menu-type products, marked with discriminator "M", through the shared
 * ProductBaseExporter pipeline, which gets the writer, settings store and display-order DAO from
 * the constructor. The one override fills the menu-specific parts of each ProductModel. Fields
 * that apply only to standard products are set with NotFound, and the tag and menu groups are set
 * with AsFound. Group contents are resolved through the product repository at export time, with
 * one query per group.
 */
using System.Linq;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.IntegrationServices.Impl;

public class MenuExporter<TDocument> : ProductBaseExporter<TDocument>
{
    /// <summary>
    /// Used only to find which products belong to each menu group's items category.
    /// </summary>
    private readonly IProductRepository productRepository;

    public MenuExporter(IModelWriter<TDocument> writer, 
                        IObjectPersister<ServerSettings> settingsStore, 
                        IDisplayOrderDAO displayDAO,
                        IProductRepository productRepository)
        : base(writer, settingsStore, displayDAO)
    {
        this.productRepository = productRepository;
    }

    protected override string ElementName => "Menus";

    protected override string ProductTypeDiscriminator => "M";

    protected override void ConfigureProductAndMenuProperties(ProductModel model,
                                                              SaleFormat saleFormat,
                                                              CALVILIO.POS.Domain.Warehouse.Warehouse[] warehouses)
    {
        model.IsSoldByWeight = XOptionalNullable<bool>.NotFound(nameof(model.IsSoldByWeight));
        model.PrintWhenPriceIsZero = XOptionalNullable<bool>.NotFound(nameof(model.PrintWhenPriceIsZero));
        model.CostPrice = XOptionalNullable<decimal>.NotFound(nameof(model.CostPrice));
        model.CostPrices = XOptionalNullable<ProductCostPriceModel[]>.NotFound(nameof(model.CostPrice));
        model.SaleableAsAddin = XOptionalNullable<bool>.NotFound(nameof(model.SaleableAsAddin));
        model.AskForPreparationNotes = XOptionalNullable<bool>.NotFound(nameof(model.AskForPreparationNotes));
        model.AskForAddins = XOptionalNullable<bool>.NotFound(nameof(model.AskForAddins));
        model.PreparationTimeInMinutes = XOptionalNullable<int>.NotFound(nameof(model.PreparationTimeInMinutes));
        model.PreparationTimeWarningMinutes = XOptionalNullable<int>.NotFound(nameof(model.PreparationTimeWarningMinutes));
        model.AdditionalSaleFormats = XOptionalNullable<SaleFormatModel[]>.NotFound(nameof(model.AdditionalSaleFormats));
        // ForEach is a List method, so ToList comes first. On every price entry the add-in and
        // menu-item prices are set to NotFound.
        model.Prices.Value.ToList().ForEach(x =>
        {
            x.AddinPrice = XOptionalNullable<decimal>.NotFound(nameof(x.AddinPrice));
            x.MenuItemPrice = XOptionalNullable<decimal>.NotFound(nameof(x.MenuItemPrice));
        });
        
        // The cast assumes that the sale format's product is a Menu. Any other product type throws
        // InvalidCastException here.
        var menu = ((Menu)saleFormat.Product);
        
        // we only export this values for menus (not for standard products)
        model.Tag = menu.Tag.AsFound(nameof(model.Tag));
        // Each menu group becomes one ProductMenuGroupModel whose Products holds the ids returned
        // for the group's items category. ToArray runs those repository calls now, so a menu with
        // three groups makes three queries and produces a three-element MenuGroups array.
        model.MenuGroups = menu.Groups.Select(group => new ProductMenuGroupModel
                      {
                          Name = group.Name,
                          MaxItems = group.MaxItems, 
                          PreparationOrderId = group.PreparationOrder.Id,
                          Products = productRepository.FindSaleableAsMainByCategory(group.ItemsCategory.Id, 0)
                                                      .Select(x => x.Id)
                                                      .ToArray()
                      })
                      .ToArray()
                      .AsFound(nameof(model.MenuGroups));
    }
}
