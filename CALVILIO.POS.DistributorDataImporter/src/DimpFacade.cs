/*
 * Entry point that exports data as bytes and imports an uploaded spreadsheet's bytes. Import first
 * loads and validates every table, stopping with an ArgumentException that lists all errors, and
 * only then hands the data to the importer together with a fresh progress tracker. A failure
 * during the import is logged and rethrown with the last progress description and the most
 * specific SQL message.
 */
using System;
using System.Linq;
using CALVILIO.POS.DistributorDataImporter.Export;
using CALVILIO.POS.DistributorDataImporter.Import;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Server.Services;
using log4net;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.DistributorDataImporter
{
	public class DimpFacade : IDimpFacade
	{
		readonly ILog log;
		readonly IExportDataWriter exportDataWriter;
		readonly IImportDataLoader importDataLoader;
		readonly IAllDataImporter allDataImporter;

		public DimpFacade(IExportDataWriter exportDataWriter, ILog log, IImportDataLoader importDataLoader, IAllDataImporter allDataImporter)
		{
			this.exportDataWriter = exportDataWriter;
			this.log = log;
			this.importDataLoader = importDataLoader;
			this.allDataImporter = allDataImporter;
		}

		public byte[] Export() => exportDataWriter.ExportToBytes();

		public void Import(byte[] excelContent)
		{
			DataToImport data = GetDataToImport(excelContent);

			if (!data.HasErrors)
				ImportData(data);
		}

		void ImportData(DataToImport data)
		{
			var progressTracker = new GlobalProgressTracker();

			try
			{
				allDataImporter.Import(data, progressTracker);
			}
			catch (Exception ex)
			{
				log.Error("Error al importar datos", ex);

				// The tracker holds whatever the importer last reported, so the message can name
				// the item being processed when the failure happened.
				string lastProgressInfo = progressTracker.GetLastProgressInfo();

				string errorMessage = GetErrorMessage(ex);

				// The original exception is kept as the inner exception.
				throw new Exception(
					$"Ocurrió un error al importar datos mientras se procesaba:\r\n\r\n{lastProgressInfo}\r\n\r\n" +
					"Compruebe que no se haya repetido ningún dato que deba ser único y que el formato de los datos es correcto.\r\n\r\n" +
					$"Error:\r\n\r\n{errorMessage}", ex);
			}
		}

		DataToImport GetDataToImport(byte[] excelContent)
		{
			var data = importDataLoader.Load(excelContent);

			if (data.HasErrors)
				throw new ArgumentException($"No se pueden importar datos.\r\n\r\nLos datos contienen los siguientes errores:\r\n\r\n{string.Join("\r\n", data.GetAllErrors().ToArray())}");
			
			return data;
		}

		static string GetErrorMessage(Exception exception)
		{
			Exception itEx = exception;

			// Walks the inner-exception chain, so an exception wrapping a SqlException reports the
			// SQL message; otherwise the outer message is used.
			while (itEx != null)
			{
				if (itEx is SqlException)
					return itEx.Message;

				itEx = itEx.InnerException;
			}

			return exception.Message;
		}
	}
}
