/*
 * Supplies the image bytes and id for a category data sheet's edit form, loading the image by the
 * sheet's ImageId.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CategoryDataSheetToCategoryDataSheetForEditionDTOMapper(IImageDAO dao) :
    IMapper<CategoryDataSheet, CategoryDataSheetForEditionDTO>
{
    public CategoryDataSheetForEditionDTO Map([DisallowNull] CategoryDataSheet source)
    {
        var image = dao.FindById(source.ImageId);
        // When the image is not found, both fields are filled with the empty values
        // Array.Empty<byte>() and Guid.Empty. ImageId is taken from the loaded image, not copied
        // from source.
        return new CategoryDataSheetForEditionDTO
        {
            ImageContent = image == null ? Array.Empty<byte>() : image.Content,
            ImageId = image == null ? Guid.Empty : image.Id
        };
    }
}
