/*
 * Exports data as Excel bytes through the facade inside a transaction that is rolled back after
 * the export, so nothing the export writes to the database is kept.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Distributor;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Distributor;

public class ExportDataToExcelHandler : AbstractMessageHandler<ExportDataToExcelRequest>
{
	private readonly IDimpFacade facade;

	public ExportDataToExcelHandler(IDimpFacade facade)
	{
		this.facade = facade;
	}

	public override AbstractMessage Handle(ExportDataToExcelRequest message)
	{
		using var tx = Stack.Persistence.UnitOfWork.Current.BeginTransaction();
		var response = new ExportDataToExcelResponse();
		response.ExcelBytes = facade.Export();
		tx.Rollback();
		return response;
	}
}
