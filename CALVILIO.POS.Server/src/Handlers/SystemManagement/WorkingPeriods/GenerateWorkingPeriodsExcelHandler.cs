/*
 * Produces attendance spreadsheets for a set of users over a date range, limited to the requested
 * workplaces. With one user, the response holds a single .xlsx named after that user and the
 * range. With more users, each one gets a spreadsheet of its own and all of them are packed into
 * one zip, whose name comes from a localized text. Both paths fetch each user's periods from the
 * working period repository and pass them, with the company, to the attendance service, which
 * renders the bytes.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Infrastructure.Attendance;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class GenerateWorkingPeriodsExcelHandler : AutoCommitMessageHandler<GenerateWorkingPeriodsExcelRequest>
{
    private readonly IUserRepository userRepository;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly IWorkingPeriodRepository workingPeriodRepository;
    private readonly IAttendanceExcelService attendanceService;
    private readonly ICompanyRepository companyRepository;

    public GenerateWorkingPeriodsExcelHandler(IUserRepository userRepository, IWorkplaceRepository workplaceRepository, IWorkingPeriodRepository workingPeriodRepository, IAttendanceExcelService attendanceService, ICompanyRepository companyRepository)
    {
        this.userRepository = userRepository;
        this.workplaceRepository = workplaceRepository;
        this.workingPeriodRepository = workingPeriodRepository;
        this.attendanceService = attendanceService;
        this.companyRepository = companyRepository;
    }

    protected override AbstractMessage Process(GenerateWorkingPeriodsExcelRequest request)
    {
        var company = companyRepository.Get();

        // Ids are resolved in request order. With an empty UserIds list, the First calls below
        // throw InvalidOperationException.
        var users = request.UserIds.Select(id => userRepository.FindById(id)).ToArray();
        var workplaces = request.WorkplaceIds.Select(id => workplaceRepository.FindById(id)).ToArray();
        // The single-user name is the clocking name, then From and To each written as two-digit
        // day, two-digit month and four-digit year joined by hyphens, then .xlsx.
        var fileName = users.Length > 1 ? Localize.Text(Res.WA.WA_WORKING_PERIODS_GENERATE_EXCEL_FILE_NAME, "zip")
                                        : "{0} {1:dd-MM-yyyy} {2:dd-MM-yyyy}.xlsx".F(users.First().GetNameForClocking(), request.From, request.To);

        // ExcludeEmptyPeriods only reaches the zip path; a single user still gets a spreadsheet
        // even when no period falls in the range.
        var fileContent = users.Length > 1 ? GetZipContent(users, workplaces, company, request.From, request.To, request.ExcludeEmptyPeriods)
                                           : GetExcelContent(users.First(), workplaces, company, request.From, request.To);

        return new GenerateWorkingPeriodsExcelResponse { FileName = fileName, FileContent = fileContent };
    }

    private byte[] GetZipContent(IEnumerable<User> users, Workplace[] workplaces, Company company, System.DateTime from, System.DateTime to, bool excludeEmptyPeriods)
    {
        // SelectMany flattens zero or one file per user into a single sequence, which is then
        // handed to ToZip.
        return users.SelectMany((u) =>
        {
            var periods = workingPeriodRepository.GetForUserBetween(u, workplaces, from, to);
            // A skipped user contributes an empty sequence, so the zip just lacks that user's
            // file; if every user is skipped, ToZip receives no files at all.
            if (periods.Length == 0 && excludeEmptyPeriods)
            {
                return Enumerable.Empty<FileContentDTO>();
            }

            var fileName = "{0} {1:dd-MM-yyyy} {2:dd-MM-yyyy}.xlsx"
                .F(u.GetNameForClocking(), from, to);
            var fileContent = attendanceService.GenerateFrom(periods, u, company, from, to);
            // AsArray wraps the single DTO so that both branches of the lambda return a sequence
            // of the same element type.
            return new FileContentDTO { FileName = fileName, Data = fileContent }.AsArray();
        })
        .ToZip();
    }

    private byte[] GetExcelContent(User user, Workplace[] workplaces, Company company, System.DateTime from, System.DateTime to)
    {
        var periods = workingPeriodRepository.GetForUserBetween(user, workplaces, from, to);
        return attendanceService.GenerateFrom(periods, user, company, from, to);
    }
}
