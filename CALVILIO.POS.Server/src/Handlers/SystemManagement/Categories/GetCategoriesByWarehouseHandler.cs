/*
 * Lists the categories that the data-by-warehouse service returns for the warehouse id in the
 * request, each mapped to a list DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories;

public class GetCategoriesByWarehouseHandler : AutoCommitMessageHandler<GetCategoriesByWarehouseRequest>
{
    private readonly IDataByWarehouseService dataService;
    private readonly IMapper<Category, CategoryInListDTO> mapper;

    public GetCategoriesByWarehouseHandler(IDataByWarehouseService dataService, IMapper<Category, CategoryInListDTO> mapper)
    {
        this.dataService = dataService;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetCategoriesByWarehouseRequest request)
    {
        // The method-group Select passes each category straight to mapper.Map. ToArray runs the
        // lookup and the mapping here, so the response holds a fixed array. No categories give an
        // empty array.
        CategoryInListDTO[] all = this.dataService.GetCategoriesBy(request.WarehouseId).Select(this.mapper.Map).ToArray();
        return new GetCategoriesByWarehouseResponse { All = all };
    }
}
