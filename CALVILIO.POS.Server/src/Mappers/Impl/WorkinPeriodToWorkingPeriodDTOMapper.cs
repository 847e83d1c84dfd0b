/*
 * Turns a working period, which holds one clock-in and an optional clock-out, into DTOs. The
 * read-only form lists clock times and points of sale as arrays of one entry for the clock-in and
 * zero or one for the clock-out. The edition form uses the private clocking overload for both In
 * and Out. It also lists the users the editor may edit and every point of sale. A missing
 * clock-out gives empty arrays in the read-only form and a blank clocking in the edition form.
 */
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
        /// <summary>
        /// Shared by both public Map overloads and by the edition user list.
        /// </summary>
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
            // ClocksIn and PosIns always hold exactly one entry, taken from source.In.
            WorkingPeriodDTO dto = new WorkingPeriodDTO
            {
                BusinessDay = source.BusinessDay,
                ClocksIn = new[] { source.In.When },
                ClocksOut = source.Out.Convert(x => new[] { x.When }).GetValueOr(new DateTime[0]),
                User = userMapper.Map(source.User),
                PosIns = new[] { posMapper.Map(source.In.Pos) },
                PosOuts = source.Out.Convert(x => new[] { posMapper.Map(x.Pos) }).GetValueOr(new PosInListDTO[0])
            };
            return dto;
        }

        /// <summary>
        /// Maps <see cref="WorkingPeriod"/> to <see cref="WorkingPeriodForEditionDTO"/>, offering the
        /// users that <paramref name="editor"/> can edit.
        /// </summary>
        public WorkingPeriodForEditionDTO Map(WorkingPeriod source, User editor)
        {
            return new WorkingPeriodForEditionDTO
            {
                Id = source.Id,
                BusinessDay = source.BusinessDay,
                User = userMapper.Map(source.User),
                In = Map(source.In),
                Out = source.Out.Convert(Map).GetValueOr(new ClockingDTO()),
                ExistingUsers = userRepository.FindAll().Where(editor.CanEdit).Select(userMapper.Map).ToArray(),
                ExistingPos = posRepository.FindAll().Select(posMapper.Map).ToArray()
            };
        }

        private ClockingDTO Map(Clocking clocking)
        {
            // Date keeps only the day part of When, with the time at midnight, while Time holds
            // the full value, so both carry the same day.
            return new ClockingDTO { Pos = posMapper.Map(clocking.Pos), Date = clocking.When.Date, Time = clocking.When };
        }

        #endregion
    }
}
