/*
 * Imports an uploaded Excel file through the facade and records an audit event, committing both in
 * one transaction. If either step throws, the error is logged and returned as Success false with
 * the exception message, and the transaction is disposed without being committed.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Distributor;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Distributor;

public class ImportDataFromExcelHandler : AbstractMessageHandler<ImportDataFromExcelRequest>
{
	private readonly IDimpFacade facade;
	private readonly IAuditEventDAO audit;
	private readonly log4net.ILog log;

	public ImportDataFromExcelHandler(IDimpFacade facade, IAuditEventDAO audit, log4net.ILog log)
	{
		this.facade = facade;
		this.audit = audit;
		this.log = log;
	}

	public override AbstractMessage Handle(ImportDataFromExcelRequest message)
	{
		var response = new ImportDataFromExcelResponse();

		using (var tx = Stack.Persistence.UnitOfWork.Current.BeginTransaction())
		{
			try
			{
				facade.Import(message.ExcelContent);

				// The audit entry is registered only after Import returns, so a failed import
				// leaves no audit record.
				audit.Register(
					Audit.Event(Bus.Security.DTOs.AuditEventType.Management_ImportDistributorExcel, message)
						.Text(Msg.MSG_IMPORT_DISTRIBUTOR_EXCEL)
				);

				response.Success = true;
				tx.Commit();
			}
			catch (Exception ex)
			{
				// Error de importación de datos desde Excel
				log.Error("No ha sido posible importar datos desde Excel", ex);
				response.Success = false;
				response.ErrorMessage = ex.Message;
			}
		}

		return response;
	}
}
