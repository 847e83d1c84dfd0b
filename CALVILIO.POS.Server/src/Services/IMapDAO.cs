/*
 * Data access for maps: list and edition DTOs, creating a new edition DTO, saving or deleting by
 * id, and all maps for a POS group.
 */
namespace CALVILIO.POS.Server.Services;

using CALVILIO.POS.Bus.SystemManagement.DTOs; 
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public interface IMapDAO
{
    MapInListDTO[] GetAllInListDTO();
    MapForEditionDTO GetForEditionDTO(int id);
    void Delete(int id);
    void Save(MapForEditionDTO map);
    MapDTO[] GetAll(int posGroupId);
    MapForEditionDTO Create();
}
