/*
 * Builds an attendance report workbook from an .xlsx template kept in the application folder.
 * Company, employee and period headers go into fixed cells of the first worksheet. Then one row
 * per business day is cloned from a placeholder row and filled with that day's clock-in/out times
 * and hours. GenerateFrom runs these steps in a fixed order and returns the saved workbook as
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.System;
using OfficeOpenXml;

namespace CALVILIO.POS.Infrastructure.Attendance.Impl
{
	public class AttendanceExcelService : IAttendanceExcelService
	{
		private const string DEFAULT_ATTENDANCE_EXCEL_TEMPLATE = "xlsx.attendance.template";

		private const string COMPANY_NAME_CELL = "C3";
		private const string COMPANY_CIF_CELL = "C4";
		private const string COMPANY_CCC_CELL = "G4";

		private const string EMPLOYEE_NAME_CELL = "C6";
		private const string EMPLOYEE_NIF_CELL = "C7";
		private const string EMPLOYEE_NAF_CELL = "G7";

		private const string FROM_CELL = "C9";
		private const string TO_CELL = "G9";

		private const string DATE_CELL = "C18";
		private const string TOTAL_HOURS_CELL = "H17";

		private const int DAY_PLACEHOLDER_ROW = 16;
		private const int DAY_PLACEHOLDER_ROW_WIDTH = 9;

		private readonly ISystemEnvironment environment;

		public AttendanceExcelService(ISystemEnvironment environment)
		{
			this.environment = environment;
		}

		public byte[] GenerateFrom(WorkingPeriod[] workingPeriods, User user, Company company, DateTime from, DateTime to)
		{
			using (var package = new ExcelPackage(new FileInfo(Path.Combine(environment.ApplicationLocation, DEFAULT_ATTENDANCE_EXCEL_TEMPLATE))))
			{
				var worksheet = package.Workbook.Worksheets.First();
				FillCompanyData(worksheet, user, company);

				FillEmployeeData(worksheet, user);

				// The headers, the date and the total are written before the day rows are
				// inserted. Inserting rows pushes H17 and C18 down, so they stay below the last
				// day row.
				FillDates(worksheet, from, to);
				FillTotalHours(worksheet, workingPeriods);

				FillWorkingPeriods(worksheet, workingPeriods);

				return package.GetAsByteArray();
			}
		}

		private void FillTotalHours(ExcelWorksheet worksheet, WorkingPeriod[] workingPeriods)
		{
			// The nullable Sum skips null WorkedHours and gives 0 for an empty array, so the total
			// is never null.
			decimal? totalHours = workingPeriods.Sum(wp => wp.WorkedHours);
			worksheet.Cells[TOTAL_HOURS_CELL].Value = FormatHours(totalHours);
		}

		/// <summary>
		/// Rounds to whole minutes before splitting: 7.5 gives 450 minutes and "07:30", and 1.999
		/// rounds to 120 minutes and "02:00". Null counts as zero. D2 only sets a minimum width, so
		/// 125.25 prints as "125:15".
		/// </summary>
		public static string FormatHours(decimal? rowHours)
		{
			int totalMinutes = (int)Math.Round((double)(rowHours ?? 0) * 60);
			int hours = totalMinutes / 60;
			int minutes = totalMinutes % 60;

			return $"{hours:D2}:{minutes:D2}";
		}

		private void FillCompanyData(ExcelWorksheet worksheet, User user, Company company)
		{
			// When the user's company info is flagged for clocking reports, it replaces the
			// company's fiscal name and CIF; otherwise the CCC cell is left empty.
			worksheet.Cells[COMPANY_NAME_CELL].Value = user.CompanyInfo.UseInClockingReports ? user.CompanyInfo.Name : company.FiscalName;
			worksheet.Cells[COMPANY_CIF_CELL].Value = user.CompanyInfo.UseInClockingReports ? user.CompanyInfo.Cif : company.Cif; 
			worksheet.Cells[COMPANY_CCC_CELL].Value = user.CompanyInfo.UseInClockingReports ? user.CompanyInfo.CCC : string.Empty; 
		}

		private void FillEmployeeData(ExcelWorksheet worksheet, User user)
		{
			worksheet.Cells[EMPLOYEE_NAME_CELL].Value = user.GetNameForClocking();
			worksheet.Cells[EMPLOYEE_NIF_CELL].Value = user.Nif;
			worksheet.Cells[EMPLOYEE_NAF_CELL].Value = user.SocialSecurityNumber;
		}

		private void FillDates(ExcelWorksheet worksheet, DateTime from, DateTime to)
		{
			worksheet.Cells[FROM_CELL].Value = from.ToString("dd/MM/yyyy").ToUpper();
			worksheet.Cells[TO_CELL].Value = to.ToString("dd/MM/yyyy");
			worksheet.Cells[DATE_CELL].Value = DateTime.Today.ToString("d");
		}

		private void FillWorkingPeriods(ExcelWorksheet worksheet, WorkingPeriod[] workingPeriods)
		{
			// First sort ASC
			var rows = new Queue<IGrouping<DateTime, WorkingPeriod>>(workingPeriods.GroupBy(wp => wp.BusinessDay).OrderBy(g => g.Key));

			// With no periods nothing is inserted or filled, and the placeholder row keeps its
			// template content.
			int counter = 0;
			int rowsCount = rows.Count;
			InsertNewRows(worksheet, counter, rowsCount);

			for (; counter < rowsCount; counter++)
			{
				var currentRow = rows.Dequeue();
				FillRow(worksheet, currentRow, counter);
			}
		}

		private void InsertNewRows(ExcelWorksheet worksheet, int counter, int rows)
		{
			// Should insert rows and should not touch the first one as depending
			// on its state in the XLSX 'sorting and filtering' will not work
			if (rows == 0)
			{
				return;
			}

			worksheet.InsertRow(DAY_PLACEHOLDER_ROW + 1, rows - 1);
			for (int i = counter; i < rows; i++)
			{
				worksheet.Cells[DAY_PLACEHOLDER_ROW, 1, DAY_PLACEHOLDER_ROW, DAY_PLACEHOLDER_ROW_WIDTH].Copy(worksheet.Cells[DAY_PLACEHOLDER_ROW + i, 1, DAY_PLACEHOLDER_ROW + i, DAY_PLACEHOLDER_ROW_WIDTH]);
			}
		}

		private void FillRow(ExcelWorksheet worksheet, IGrouping<DateTime, WorkingPeriod> rowData, int row)
		{
			worksheet.Cells[DAY_PLACEHOLDER_ROW + row, 1].Value = rowData.Key.ToString("dd/MM");

			// A period without an Out gives null here, which string.Format prints as empty, so an
			// open period shows as "08:00 - ".
			var clockings = string.Join(
				", ",
				rowData
					.OrderBy(wp => wp.In.When)
					.Select(wp =>
						string.Format("{0:HH:mm} - {1:HH:mm}",
							wp.In.When,
							wp.Out.GetValueOrCreateWith(() => null)?.When)
					).ToArray()
			);
			worksheet.Cells[DAY_PLACEHOLDER_ROW + row, 2].Value = clockings;

			decimal? rowHours = rowData.Sum(wp => wp.WorkedHours);
			worksheet.Cells[DAY_PLACEHOLDER_ROW + row, 8].Value = FormatHours(rowHours);
		}
	}
}
