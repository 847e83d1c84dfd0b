using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using System.Linq;
using CALVILIO.POS.Bus.Attendance.DTOs;

using static CALVILIO.Common.System.SystemTime;
namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Implements a <see cref="IWorkingPeriodToWorkingPeriodDTOMapper"/>.
    /// </summary>
    public class WorkinPeriodToWorkingPeriodDTOMapper : IWorkingPeriodToWorkingPeriodDTOMapper
    {
        private readonly IMapper<User, UserInListDTO> userMapper;
        private readonly IMapper<PosBase, PosInListDTO> posMapper;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;

        public WorkinPeriodToWorkingPeriodDTOMapper(IMapper<User, UserInListDTO> userMapper,
            IMapper<PosBase, PosInListDTO> posMapper, IUserRepository userRepository,
            IPosRepository posRepository)
        {
            this.userMapper = userMapper;
            this.posMapper = posMapper;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
        }

        #region Implementation of IMapper<WorkingPeriodWithOpenTickets,WorkingPeriodDTO>

        /// <summary>
        /// Maps <see cref="WorkingPeriod"/> to <see cref="WorkingPeriodDTO"/>.
        /// </summary>
        /// <param name="source">a <see cref="WorkingPeriod"/></param>
        /// <returns>a <see cref="WorkingPeriodDTO"/></returns>
        public WorkingPeriodDTO Map(WorkingPeriod source)
        {
            // ClocksIn and PosIns are built from the same Ins sequence in the same order, so index
            // i of each refers to the same clocking; the same holds for ClocksOut and PosOuts. Ins
            // and Outs may differ in length while a period is still open.
            WorkingPeriodDTO dto = new WorkingPeriodDTO
            {
                BusinessDay = source.BusinessDay,
                ClocksIn = source.Ins.Select(x => x.When).ToArray(),
                ClocksOut = source.Outs.Select(x => x.When).ToArray(),
                User = userMapper.Map(source.User),
                PosIns = source.Ins.Select(x => posMapper.Map(x.Pos)).ToArray(),
                PosOuts = source.Outs.Select(x => posMapper.Map(x.Pos)).ToArray()
            };
            return dto;
        }

        #endregion
    }
}
