/*
 * Builds data sheet DTOs for the given categories and attaches each sheet's image bytes, looked up
 * one sheet at a time in the image store.
 */
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class CategoryDataSheetProvider : ICategoryDataSheetProvider
    {
        private readonly ICategoryDataSheetRepository repository;
        private readonly IImageDAO imageDAO;

        public CategoryDataSheetProvider(ICategoryDataSheetRepository repository, IImageDAO imageDAO)
        {
            this.repository = repository;
            this.imageDAO = imageDAO;
        }

        public CategoryDataSheetDTO[] GetDataSheets(int[] categoryIds)
        {
            return this.repository.FindByCategories(categoryIds).Select(x =>
            {
                // One image lookup is made per sheet.
                var image = this.imageDAO.FindById(x.ImageId);
                return new CategoryDataSheetDTO
                {
                    CategoryId = x.Category.Id,
                    ImageId = x.ImageId,
                    ImageContent = image != null ? image.Content : new byte[0]
                };
            }).ToArray();
        }
    }
}
