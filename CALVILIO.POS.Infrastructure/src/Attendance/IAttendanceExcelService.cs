/*
 * Declares a service that turns a user's working periods between two dates, with company data,
 * into spreadsheet bytes.
 */
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Infrastructure.Attendance
{
    public interface IAttendanceExcelService
    {
        byte[] GenerateFrom(WorkingPeriod[] workingPeriods, User user, Company company, DateTime from, DateTime to);
    }
}
