/*
 * Lists working periods between two dates, filtered either by a set of POS group ids or by one
 * user.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services;

public interface IWorkingPeriodDAO
{
    WorkingPeriodInListDTO[] GetBetween(DateTime from, DateTime to, int[] posGroupIds);
    WorkingPeriodInListDTO[] GetBetweenByUser(DateTime from, DateTime to, int userId);
}
