/*
 * Moves product prices to and from Excel through three collaborators: the price service reads and
 * writes the DTOs, the assembler converts between DTOs and a DataTable, and the gateway converts
 * between the DataTable and file bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.ExcelIntegration;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class ExcelPriceIntegrationService : IExcelPriceIntegrationService
	{
		private readonly IProductPriceService priceService;
		private readonly IProductPriceTableAssembler assembler;
		private readonly IExcelGateway gateway;

		public ExcelPriceIntegrationService(
			IProductPriceTableAssembler assembler,
			IExcelGateway gateway,
			IProductPriceService priceService)
		{
			this.assembler = assembler;
			this.gateway = gateway;
			this.priceService = priceService;
		}

		public byte[] ExportToExcel(bool saleFormatsModuleIsEnabled, int[] familyIds, int[] categoryIds)
		{
			// 1) obtener precios
			ProductPriceForEditionDTO[] prices = priceService.GetProductsPricesByFamilyAndCategoryIds(familyIds, categoryIds);
			// 2) generar tabla
			DataTable table = assembler.CreatePriceTable(prices, saleFormatsModuleIsEnabled);
			// 3) generar Excel
			return gateway.SaveToBytes(table);
		}

		/// <summary>
		/// The order of steps matters. The sheet is read by the assembler's table name, the current
		/// prices are fetched for the ids in the sheet, the assembler writes the sheet's values
		/// onto those DTOs, and only then are they saved.
		/// </summary>
		public void ImportFromExcel(byte[] fileData, bool saleFormatsModuleIsEnabled)
		{
			DataTable table = gateway.Load(fileData, assembler.TableName);
			List<int> saleFormatIds = GetProductIds(table);
			ProductPriceForEditionDTO[] prices = priceService.GetProductsPricesBySaleFormatIds(saleFormatIds.ToArray());
			assembler.UpdatePrices(table, prices, saleFormatsModuleIsEnabled);
			priceService.SetPrices(prices);
		}

		/// <summary>
		/// The id column is found by its localized header text, so the file's header must match the
		/// current language. Rows with DBNull ids are skipped, and a value that is not numeric
		/// makes Convert.ToInt32 throw.
		/// </summary>
		private static List<int> GetProductIds(DataTable table)
		{
			var result = new List<int>(table.Rows.Count);
			for (int i = 0; i < table.Rows.Count; i++)
			{
				DataRow row = table.Rows[i];
				if (row[Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_ID_CLM)] != DBNull.Value)
				{
					var id = Convert.ToInt32(row[Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_ID_CLM)]);
					result.Add(id);
				}
			}
			return result;
		}
	}
}
