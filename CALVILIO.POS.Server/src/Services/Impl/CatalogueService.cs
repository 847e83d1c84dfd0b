/*
 * Answers a till's catalogue queries by combining the family, category, sale format and product
 * repositories. Group queries merge families and categories into one IProductGroup list. Product
 * queries pass the group or search key and the ticket id to the product repository, which returns
 * PricedProduct values; the ticket id is only passed on. ProductForDirectSale groups are never
 * stored as groups: they are built from a product's base sale format, and their id is looked up as
 * a product id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Services.Impl;

/// <summary>
/// The catalogue a till sells from: the product groups (families, categories and products for
/// direct sale, whose id is the product's) and the priced products of the product repository's
/// queries, at the prices of the ticket's price list.
/// </summary>
public class CatalogueService(
    IProductRepository productRepository,
    ISaleFormatRepository saleFormatRepository,
    IFamilyRepository familyRepository,
    ICategoryRepository categoryRepository)
    : ICatalogueService
{
    public IEnumerable<IProductGroup> GetAllProductGroups()
    {
        // Families come first, then categories. Deleted groups are dropped in memory after both
        // full lists are loaded, and the result is materialized so callers can enumerate it more
        // than once.
        return familyRepository.FindAll().Cast<IProductGroup>()
            .Concat(categoryRepository.FindAll())
            .Where(x => !x.IsDeleted)
            .ToArray();
    }

    /// <summary>
    /// The groups shown in the tills of a till group.
    /// </summary>
    public IEnumerable<IProductGroup> GetProductGroupsByGroup(int groupId)
    {
        // Filters the in-memory list of non-deleted groups, so every call costs two full
        // repository reads.
        return GetAllProductGroups().Where(x => x.ShowInPos && x.ContainsPosGroup(groupId)).ToArray();
    }

    public IEnumerable<IProductGroup> GetProductGroupsByPos(int posId, int saleCenterId)
    {
        // No IsDeleted filter is applied here. The result is exactly what the two visible-in-pos
        // queries return, with categories also narrowed by sale centre.
        return familyRepository.FindVisibleInPos(posId).Cast<IProductGroup>()
            .Concat(categoryRepository.FindVisibleInPos(posId, saleCenterId))
            .ToArray();
    }

    public IEnumerable<PricedProduct> GetSaleableAsMainByProductGroup(ProductGroupType type, int productGroupId, int ticketId)
    {
        switch (type)
        {
            case ProductGroupType.Family:
                return productRepository.FindSaleableAsMainByFamily(productGroupId, ticketId);
            case ProductGroupType.Category:
                return productRepository.FindSaleableAsMainByCategory(productGroupId, ticketId);
            case ProductGroupType.ProductForDirectSale:
                // FindById can return null for an unknown id; wrapping and filtering turns that
                // into an empty sequence, as in the other cases.
                return new[] { productRepository.FindById(productGroupId, ticketId) }.Where(x => x != null).ToArray();
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    public IEnumerable<PricedProduct> GetSaleableAsAddinByRole(int addinRoleId, int ticketId)
    {
        return productRepository.FindSaleableAsAddinByRole(addinRoleId, ticketId);
    }

    public IEnumerable<PricedProduct> GetSaleableAsMainFormatsByProduct(int productId, int ticketId)
    {
        return productRepository.FindSaleableAsMainFormatsByProduct(productId, ticketId);
    }

    public IEnumerable<PricedProduct> GetSaleableAsMainByText(string text, int ticketId, int? posId)
    {
        return productRepository.FindSaleableAsMainByText(text, ticketId, posId);
    }

    public PricedProduct GetSaleableAsMainByBarcode(string barcode, int ticketId)
    {
        return productRepository.FindByBarcode(barcode, ticketId);
    }

    public IProductGroup GetProductGroup(int id, ProductGroupType type)
    {
        switch (type)
        {
            case ProductGroupType.Family:
                return familyRepository.FindById(id);
            case ProductGroupType.Category:
                return categoryRepository.FindById(id);
            case ProductGroupType.ProductForDirectSale:
                // Single throws if the product has no base sale format or more than one.
                return new ProductForDirectSale(saleFormatRepository.FindByProduct(productRepository.FindById(id)).Single(x => x.IsBase));
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    public PricedProduct GetSaleableAsMainByPriceLookUpCode(string code, int ticketId)
    {
        return productRepository.FindByPriceLookUpCode(code, ticketId);
    }

    public PricedProduct GetSaleableAsMainByProductId(int productId, int ticketId)
    {
        return productRepository.FindById(productId, ticketId);
    }

    /// <summary>
    /// The format among its product's saleable main formats; null when it is not one of them.
    /// </summary>
    public PricedProduct GetSaleableAsMainBySaleFormatId(int saleFormatId, int ticketId)
    {
        var saleFormat = saleFormatRepository.FindById(saleFormatId);
        // The format is looked up only to reach its product. The product's saleable main formats
        // are then reused, so the same price and saleability rules apply. SingleOrDefault throws
        // if the id appears more than once.
        return saleFormat == null
            ? null
            : productRepository.FindSaleableAsMainFormatsByProduct(saleFormat.Product.Id, ticketId).SingleOrDefault(x => x.SaleFormatId == saleFormatId);
    }

    public int GetMaxTextSearchResults()
    {
        return productRepository.GetMaxFindByTextResults();
    }
}
