/*
 * Builds a DataTable of product prices, or updates an existing one, from price edition DTOs. Both
 * take a sale-formats-module flag, and TableName gives the table's name.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public interface IProductPriceTableAssembler
	{
		String TableName { get; }
		void UpdatePrices(DataTable table, IEnumerable<ProductPriceForEditionDTO> prices, bool saleFormatsModuleIsEnabled);
		DataTable CreatePriceTable(IEnumerable<ProductPriceForEditionDTO> prices, bool saleFormatsModuleIsEnabled);
	}
}
