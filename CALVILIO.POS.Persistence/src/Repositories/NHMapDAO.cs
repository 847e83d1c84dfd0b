/*
 * Reads and writes MapDBO rows through UnitOfWork.CurrentSession, so every call needs an open unit
 * of work. Maps are turned into DTOs for a plain list, for the maps of one POS group, and for an
 * edit form. The edit DTO combines the map with every POS group and every sale-center location,
 * taken from the two injected repositories. Save turns the posted group ids back into entities,
 * rewrites the map's groups and hands the map's id back to the DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Persistence.DBOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHMapDAO : IMapDAO
{
    private readonly ISaleCenterRepository saleCenterRepository;
    private readonly IPosGroupRepository posGroupRepository;

    public NHMapDAO(
        ISaleCenterRepository saleCenterRepository,
        IPosGroupRepository posGroupRepository)
    {
        this.saleCenterRepository = saleCenterRepository;
        this.posGroupRepository = posGroupRepository;
    }

    /// <summary>
    /// The projection runs inside the query, so only id, name and priority are read and the XML
    /// content is not loaded.
    /// </summary>
    public MapInListDTO[] GetAllInListDTO()
        => UnitOfWork
            .CurrentSession
            .Query<MapDBO>()
            .Select(x => new MapInListDTO { Id = x.Id, Name = x.Name, Prioritiy = x.Priority })
            .ToArray();

    /// <summary>
    /// ToList loads every map before filtering, so ContainsPosGroup runs on loaded objects.
    /// Ordering by Id after Priority makes ties stable: priorities 1 and 1 with ids 7 and 3 come
    /// out as 3, then 7.
    /// </summary>
    public MapDTO[] GetAll(int posGroupId) =>
        UnitOfWork
            .CurrentSession
            .Query<MapDBO>()
            .ToList()
            .Where(x => x.ContainsPosGroup(posGroupId))
            .OrderBy(x => x.Priority)
            .ThenBy(x => x.Id)
            .Select(x => new MapDTO
            {
                Id = x.Id,
                Name = x.Name,
                XmlContent = x.XmlSerialization
            })
            .ToArray();

    /// <summary>
    /// Reads group.Workplace.Name, so each group passed in must have a workplace.
    /// </summary>
    private PosGroupInListDTO Map(Domain.Restaurant.PosGroup group) =>
        new PosGroupInListDTO
        {
            Id = group.Id,
            Name = group.Name,
            Workplace = group.Workplace.Name
        };

    /// <summary>
    /// A new, unsaved MapDBO goes through the same conversion as a stored map, so the form for a
    /// new map gets the same group and location lists.
    /// </summary>
    public MapForEditionDTO Create() => this.ToMapForEditionDTO(new MapDBO());

    public MapForEditionDTO GetForEditionDTO(int id)
    {
        var existing = UnitOfWork.CurrentSession.Get<MapDBO>(id);

        // A missing id yields null rather than an empty DTO.
        return existing != null ?
            this.ToMapForEditionDTO(existing) :
            null;
    }

    public void Delete(int id)
    {
        var existing = UnitOfWork.CurrentSession.Get<MapDBO>(id);
        // Deleting an unknown id does nothing.
        if (existing != null)
        {
            UnitOfWork.CurrentSession.Delete(existing);
        }
    }

    public void Save(MapForEditionDTO map)
    {
        // Each posted group is looked up by id, and ids that no longer resolve are dropped without
        // an error.
        var validPosGroups = map.ValidPosGroups
                .Select(x => this.posGroupRepository.FindById(x.Id))
                .Where(x => x != null)
                .ToArray();

        // When no row has this id, for example 0 for a new map, a fresh MapDBO is filled in and
        // inserted instead.
        var dbo = UnitOfWork.CurrentSession.Get<MapDBO>(map.Id) ?? new MapDBO();
        dbo.Name = map.Name;
        dbo.XmlSerialization = map.XmlSerialization;
        dbo.ValidForAllPosGroups = map.ValidForAllPosGroups;
        // Clearing before adding makes the stored groups match the form exactly, so groups
        // unticked in the form are removed.
        dbo.ClearPosGroups();
        dbo.AddPosGroups(validPosGroups);
        dbo.Priority = map.Priority;
        UnitOfWork.CurrentSession.SaveOrUpdate(dbo);
        // The saved map's id is copied back so the caller can find a newly created map.
        map.Id = dbo.Id;
    }

    private static TableSaleLocationDTO ToTableSaleLocationDTO(
        Domain.Restaurant.SaleCenter saleCenter,
        Domain.Restaurant.SaleLocation location)
    {
        var workplaces = saleCenter.ValidPosGroups
                        .Select(x => x.Workplace.Name)
                        .Distinct()
                        .ToArray();

        // Full name is the distinct workplace names, joined by commas, then a slash and the center
        // name. Workplaces Bar and Terrace with center Main give "Bar,Terrace/Main"; a center with
        // no groups gives just "Main".
        var workplaceText = workplaces.Any() ?
            $"{string.Join(",", workplaces)}/{saleCenter.Name}" :
            saleCenter.Name;
        return new TableSaleLocationDTO
        {
            SaleCenterId = saleCenter.Id,
            SaleLocationName = location.Name,
            SaleCenterName = saleCenter.Name,
            SaleCenterFullName = workplaceText
        };
    }

    private MapForEditionDTO AddMasterData(MapForEditionDTO dto)
    {
        // Builds one entry per location across all sale centers, then replaces whatever
        // ExistingLocations and SaleCenters the DTO already holds.
        var existingLocations = this.saleCenterRepository
                                    .FindAll()
                                    .SelectMany(sc =>
                                        sc.Locations.Select(location => ToTableSaleLocationDTO(sc, location)))
                                    .ToArray();
        dto.ExistingLocations = existingLocations;
        // A center with three locations yields three rows here; Distinct then removes those that
        // compare equal.
        dto.SaleCenters = existingLocations
                            .Select(x => new SaleCenterInListDTO
                            {
                                Id = x.SaleCenterId,
                                Name = x.SaleCenterName,
                                FullName = x.SaleCenterFullName
                            })
                            .Distinct()
                            .ToArray();
        return dto;
    }

    private MapForEditionDTO ToMapForEditionDTO(MapDBO map)
    {
        var existingPosGroups = this.posGroupRepository.FindAll()
                                    .Select(this.Map)
                                    .ToArray();
        // A map counts as valid for every group when flagged so, or when only one POS group
        // exists. With a single group the form shows "all" and an empty selection.
        var isValidForEveryGroup = map.ValidForAllPosGroups || existingPosGroups.Length == 1;

        var validPosGroups =
            isValidForEveryGroup ?
                new PosGroupInListDTO[0] :
                map.ValidPosGroups
                   .Select(this.Map)
                   .ToArray();

        var existingLocations = this.saleCenterRepository
                                    .FindAll()
                                    .SelectMany(sc =>
                                        sc.Locations.Select(location => ToTableSaleLocationDTO(sc, location)))
                                    .ToArray();
        var existingSaleCenters = existingLocations
                                    .Select(x => new SaleCenterInListDTO
                                    {
                                        Id = x.SaleCenterId,
                                        Name = x.SaleCenterName,
                                        FullName = x.SaleCenterFullName
                                    })
                                    .Distinct()
                                    .ToArray();

        return AddMasterData(new MapForEditionDTO
        {
            Id = map.Id,
            Name = map.Name,
            XmlSerialization = map.XmlSerialization,
            ValidForAllPosGroups = isValidForEveryGroup,
            ValidPosGroups = validPosGroups,
            ExistingPosGroups = existingPosGroups,
            ExistingLocations = existingLocations.ToArray(),
            SaleCenters = existingSaleCenters,

            Height = map.Height,
            Width = map.Width,
            ResizeMode = map.ResizeMode,
            Priority = map.Priority
        });
    }
}
