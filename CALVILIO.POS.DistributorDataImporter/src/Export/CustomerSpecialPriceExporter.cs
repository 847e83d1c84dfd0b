/*
 * Exports every customer special price as a "Precios Especiales" table. GetPrices runs an HQL
 * query on the current UnitOfWork session and projects each result into a SpecialPrice: the
 * customer's fiscal name, the sale format name and three price amounts. GetTableToExport then
 * copies each SpecialPrice into a row that follows CreateTable's column order.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Export
{
    public class CustomerSpecialPriceExporter : ITableExporter
    {
        public Maybe<DataTable> GetTableToExport(ServerSettings settings)
        {
            var table = CreateTable();
            foreach (var specialPrice in GetPrices())
            {
                table.Rows.Add(new object[]
                {
                    specialPrice.CustomerName,
                    specialPrice.SaleFormatName,
                    specialPrice.Main,
                    specialPrice.Addin,
                    specialPrice.MenuItem
                });
            }
            return table;
        }

        /// <summary>
        /// The where clause joins the three entities by id, so a special price is listed only when
        /// its customer and its sale format both exist. AliasToBean fills SpecialPrice members by
        /// alias name, so each alias must match a field name exactly, while the order of the select
        /// list does not matter.
        /// </summary>
        private IEnumerable<SpecialPrice> GetPrices()
        {
            return UnitOfWork.CurrentSession.CreateQuery(@"
select 
	c.FiscalName as CustomerName, sf.Name as SaleFormatName, csp.Main as Main, csp.MenuItem as MenuItem, csp.Addin as Addin
from 
	CustomerSpecialPrice csp, Customer c, SaleFormat sf
where 
	csp.SaleFormatId= sf.Id and csp.CustomerId = c.Id
"
                )
                .SetResultTransformer(Transformers.AliasToBean<SpecialPrice>())
                .List<SpecialPrice>();
        }

        private DataTable CreateTable()
        {
            var table = new DataTable("Precios Especiales");

            table.Columns.Add("Cliente", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Formato", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Precio", typeof(decimal)).AllowDBNull = true;
            table.Columns.Add("Añadido", typeof(decimal)).AllowDBNull = true;
            table.Columns.Add("Supl. Menú", typeof(decimal)).AllowDBNull = true;

            return table;
        }

        /// <summary>
        /// Projection target for the query. The three amounts are nullable decimals, matching the
        /// price columns that accept null.
        /// </summary>
        private class SpecialPrice
        {
            public string CustomerName;
            public string SaleFormatName;
            public decimal? Main;
            public decimal? MenuItem;
            public decimal? Addin;
        }
    }
}
