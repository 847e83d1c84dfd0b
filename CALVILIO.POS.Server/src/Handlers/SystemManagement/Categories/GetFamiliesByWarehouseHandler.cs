/*
 * Follows the same steps as the category lookup by warehouse, but asks the data-by-warehouse
 * service for families and maps them with the family list mapper.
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

public class GetFamiliesByWarehouseHandler : AutoCommitMessageHandler<GetFamiliesByWarehouseRequest>
{
    private readonly IDataByWarehouseService dataService;
    private readonly IMapper<Family, FamilyInListDTO> mapper;

    public GetFamiliesByWarehouseHandler(IDataByWarehouseService dataService, IMapper<Family, FamilyInListDTO> mapper)
    {
        this.dataService = dataService;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetFamiliesByWarehouseRequest request)
    {
        // The warehouse id is passed on as received. The array is built before the response is
        // returned, so no deferred query leaves Process.
        FamilyInListDTO[] all = this.dataService.GetFamiliesBy(request.WarehouseId).Select(this.mapper.Map).ToArray();
        return new GetFamiliesByWarehouseResponse { All = all };
    }
}
