/*
 * Projects a category into the same sortable-item shape used for products, tagging it with the
 * fixed type name "Category".
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CategoryToSortableProductDTOMapper : IMapper<Category, SortableProductDTO>
{
    public SortableProductDTO Map(Category source)
    {
        return new SortableProductDTO
        {
            Id = source.Id,
            Name = source.Name,
            TypeName = "Category"
        };
    }
}
