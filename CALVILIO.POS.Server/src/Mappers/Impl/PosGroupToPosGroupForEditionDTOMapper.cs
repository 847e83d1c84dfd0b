/*
 * Builds the edit-form view of a POS group: it maps the group's own workplace and also the list of
 * all workplaces that can be chosen. One injected workplace mapper serves both uses.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PosGroupToPosGroupForEditionDTOMapper : IMapper<PosGroup, PosGroupForEditionDTO>
    {
        /// <summary>
        /// Maps the group's assigned workplace and each entry of the full workplace list, so both
        /// come out in the same list-item format.
        /// </summary>
        readonly IMapper<Workplace, WorkplaceInListDTO> mapper;
        readonly IWorkplaceRepository workplaceRepository;
        
        public PosGroupToPosGroupForEditionDTOMapper(IMapper<Workplace, WorkplaceInListDTO> mapper, IWorkplaceRepository workplaceRepository)
        {
            this.mapper = mapper;
            this.workplaceRepository = workplaceRepository;
        }

        public PosGroupForEditionDTO Map(PosGroup source)
        {
            // ExistingWorkplaces is read from the repository on every call and includes the
            // group's current workplace alongside all the others.
            return new PosGroupForEditionDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           Workplace = mapper.Map(source.Workplace),
                           ExistingWorkplaces = workplaceRepository.FindAll().Select(mapper.Map).ToArray()
                       };
        }
    }
}
