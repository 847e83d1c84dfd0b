/*
 * Lists the families and categories flagged for menu configuration, sorted for the sending POS's
 * group. Both kinds of group are merged into one IProductGroup sequence and filtered on
 * ShowInMenuConfiguration. The display order service then orders them using the POS's group id,
 * and each is mapped to a ProductGroupForSaleDTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Catalogue {
  public class GetProductGroupsForMenuConfigurationHandler : AutoCommitMessageHandler<GetProductGroupsForMenuConfigurationRequest> {
    private readonly IPosRepository posRepository;
    private readonly IMapper<IProductGroup, ProductGroupForSaleDTO> mapper;
    private readonly IFamilyRepository familyRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly IDisplayOrderService displayService;

    public GetProductGroupsForMenuConfigurationHandler(IMapper<IProductGroup, ProductGroupForSaleDTO> mapper, IFamilyRepository familyRepository, ICategoryRepository categoryRepository,
      IDisplayOrderService displayService, IPosRepository posRepository) {
      this.categoryRepository = categoryRepository;
      this.displayService = displayService;
      this.posRepository = posRepository;
      this.familyRepository = familyRepository;
      this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetProductGroupsForMenuConfigurationRequest request) {

      // The sender must carry a POS id: calling .Value on an empty nullable throws
      // InvalidOperationException.
      var pos = posRepository.FindById(request.Sender.PosId.Value);

      // Union drops duplicates using the default equality of IProductGroup. A family and a
      // category collapse into one entry only when they compare equal.
      var uniqueGroups = familyRepository.FindAll().Union<IProductGroup>(categoryRepository.FindAll());

      var showInMenuConfigurationGroups = uniqueGroups.Where(x => x.ShowInMenuConfiguration);

      // Sorting comes after filtering, so the display order service only ever sees groups that are
      // shown in menu configuration.
      var displayOrderProductGroups = displayService.SortProductGroups(pos.Group.Id, showInMenuConfigurationGroups);

      return new GetProductGroupsForMenuConfigurationResponse {
        ProductGroups = displayOrderProductGroups.Select(x => mapper.Map(x)).ToArray()
      };
    }
  }
}
