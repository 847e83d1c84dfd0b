/*
 * Lists the sale formats that can be placed as keys for one category. It loads the category by Id,
 * then asks the sale format repository for the base formats that can be sold as main items in that
 * category. Each result is projected into a small key DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters
{
  public class GetSaleFormatKeysByCategoryHandler : AutoCommitMessageHandler<GetSaleFormatKeysByCategoryRequest>
  {
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly ICategoryRepository repository;

    public GetSaleFormatKeysByCategoryHandler(ICategoryRepository repository, ISaleFormatRepository saleFormatRepository)
    {
      this.repository = repository;
      this.saleFormatRepository = saleFormatRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(GetSaleFormatKeysByCategoryRequest request)
    {
      var selectedCategory = repository.FindById(request.CategoryId);
      // Barcode and PLU are read from each format's Product, so every returned format needs a
      // Product. The format's Name is copied into both Name and FamilyName.
      var result = saleFormatRepository.FindBaseFormatsSaleablesAsMainByCategory(selectedCategory)
         .Select(x => new SaleFormatForKeyDTO { Id = x.Id, Name = x.Name, FamilyName = x.Name, Barcode = x.Product.MainBarcode, PLU = x.Product.PriceLookUpCode })
         .ToArray();
      return new GetSaleFormatKeysByCategoryResponse { SaleFormats = result };
    }
  }
}
