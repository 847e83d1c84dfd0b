/*
 * Lists clocked working periods between two business days, either for a set of POS groups or for
 * one user. Both queries widen the range to whole days, sort by workplace, business day and
 * clock-in time, and map rows onto WorkingPeriodInListDTO through aliases that must match its
 * property names.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;
using CALVILIO.POS.Common.Extensions;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NHWorkingPeriodDAO : IWorkingPeriodDAO
    {
        /// <summary>
        /// from is moved to the start of its day and to to the end of its day, so passing the same
        /// date twice returns that whole day.
        /// </summary>
        public WorkingPeriodInListDTO[] GetBetween(DateTime from, DateTime to, int[] posGroupIds)
        {
            // A period is kept if either its clock-in or its clock-out POS is in one of the
            // groups. The workplace always comes from the clock-in POS, and the left joins keep
            // periods that have no clock-out yet.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	wp.Id ""Id"",
	u.Name ""User"",
	up.Name ""UserProfile"",
	w.Name ""Workplace"",
	wp.BusinessDay ""BusinessDay"",
	wp.ClockInWhen ""In"",
	wp.ClockOutWhen ""Out"",
	wp.WorkedHours ""WorkedHours""
from 
	WorkingPeriod wp
	inner join ""User"" u on wp.UserId = u.Id
	inner join ""UserProfile"" up on u.ProfileId = up.Id

	-- Grupo de TPVs del fichaje de entrada
	inner join ""Pos"" inPos on wp.ClockInPosId = inPos.Id
	inner join ""PosGroup"" inPosGroup on inPosGroup.Id = inPos.GroupId

	-- Grupo de TPVs del fichaje de salida
	left join ""Pos"" outPos on wp.ClockOutPosId = outPos.Id
	left join ""PosGroup"" outPosGroup on outPosGroup.Id = outPos.GroupId

	-- Workplace. Siempre es el mismo para la entrada que para la salida 
	-- porque asumimos que los camareros no se teletransportan.
	inner join ""Workplace"" w on w.Id = inPosGroup.WorkplaceId
where
	wp.BusinessDay between :from and :to and 
	(inPosGroup.Id in (:posGroupIds) or outPosGroup.Id in (:posGroupIds))
order by 
	w.Name, wp.BusinessDay, wp.ClockInWhen
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameterList("posGroupIds", posGroupIds)
                .SetResultTransformer(Transformers.AliasToBean<WorkingPeriodInListDTO>())
                .List<WorkingPeriodInListDTO>().ToArray();
        }

        /// <summary>
        /// Same query as GetBetween but filtered by user instead of by POS group, so periods from
        /// every workplace appear.
        /// </summary>
        public WorkingPeriodInListDTO[] GetBetweenByUser(DateTime from, DateTime to, int userId)
        {
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	wp.Id ""Id"",
	u.Name ""User"",
	up.Name ""UserProfile"",
	w.Name ""Workplace"",
	wp.BusinessDay ""BusinessDay"",
	wp.ClockInWhen ""In"",
	wp.ClockOutWhen ""Out"",
	wp.WorkedHours ""WorkedHours""
from 
	WorkingPeriod wp
	inner join ""User"" u on wp.UserId = u.Id
	inner join ""UserProfile"" up on u.ProfileId = up.Id

	inner join ""Pos"" inPos on wp.ClockInPosId = inPos.Id
	inner join ""PosGroup"" inPosGroup on inPosGroup.Id = inPos.GroupId

	left join ""Pos"" outPos on wp.ClockOutPosId = outPos.Id
	left join ""PosGroup"" outPosGroup on outPosGroup.Id = outPos.GroupId

	inner join ""Workplace"" w on w.Id = inPosGroup.WorkplaceId
where
	wp.BusinessDay between :from and :to and 
	u.Id = :userId
order by 
	w.Name, wp.BusinessDay, wp.ClockInWhen
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("userId", userId)
                .SetResultTransformer(Transformers.AliasToBean<WorkingPeriodInListDTO>())
                .List<WorkingPeriodInListDTO>().ToArray();
        }
    }
}
