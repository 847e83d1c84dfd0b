/*
 * Builds a "Clientes" DataTable with one row per customer from the repository. CreateTable fixes
 * the column layout and GetTableToExport fills each row by position, so the two lists must keep
 * the same order and length. Flags are written as "Sí"/"No" text, and a customer without an
 * address gets empty address fields.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using System;
using System.Collections.Generic;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Export
{
    public class CustomerExporter : ITableExporter
    {
        private readonly ICustomerRepository customerRepository;

        public CustomerExporter(ICustomerRepository customerRepository)
        {
            this.customerRepository = customerRepository;
        }

        /// <summary>
        /// The settings argument is not read. Every customer from FindAll is exported, and the
        /// table is returned even when it has no rows.
        /// </summary>
        public Common.Maybe<DataTable> GetTableToExport(ServerSettings settings)
        {
            var table = CreateTable();
            foreach (var customer in customerRepository.FindAll())
            {
                // The placeholder Address lets a customer with no address still produce a row: the
                // four address columns get empty strings instead of a null dereference.
                Address address = customer.Address ?? new Address("", "", "", "");

                // Values line up one for one with CreateTable's nineteen columns. The document
                // type is left blank when it is Other or when the country code differs from
                // Customer.DEFAULT_COUNTRY_CODE, compared ignoring case. The discount rate is
                // multiplied by 100, rounded to two places and formatted with two decimals before
                // going into the decimal column. For example, 0.15 gives 15 and then "15.00".
                var row = new List<object>
                {
                    customer.FiscalName,
                    customer.BusinessName,
                    customer.CountryCode.ToString(),
                    (customer.DocumentIdType == CustomerDocumentIdType.Other || !customer.CountryCode.Equals(Customer.DEFAULT_COUNTRY_CODE, StringComparison.InvariantCultureIgnoreCase)) ? string.Empty : customer.DocumentIdType.ToString(),
                    customer.Cif,
                    customer.AccountCode,
                    customer.Telephone,
                    customer.Email,
                    customer.ContactPerson,
                    address.Street,
                    address.City,
                    address.Region,
                    address.ZipCode,
                    Common.Ordering.Math.Round(customer.DiscountRate * 100, 2).ToString("F2"),
                    customer.CardNumber,
                    customer.RequireIdentificationCard ? "Sí" : "No",
                    customer.SendMailing ? "Sí" : "No",
                    customer.PriceList?.Name,
                    customer.Type?.Name
                };
                // Rows.Add throws NoNullAllowedException if fiscal name, CIF or account code is
                // null, because those columns set AllowDBNull to false.
                table.Rows.Add(row.ToArray());
            }
            return table;
        }

        private static DataTable CreateTable()
        {
            var table = new DataTable("Clientes");

            table.Columns.Add("Nombre Fiscal", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Nombre Comercial", typeof(string)).AllowDBNull = true;
            table.Columns.Add("País", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Tipo de Documento", typeof(string)).AllowDBNull = true;
            table.Columns.Add("CIF", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Cuenta Contable", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Teléfono", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Email", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Contacto", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Dirección", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Población", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Provincia", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Código Postal", typeof(string)).AllowDBNull = true;
            table.Columns.Add("% Descuento", typeof(decimal)).AllowDBNull = true;
            table.Columns.Add("Nº Tarjeta", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Requiere Id. Tarjeta", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Permitir Emailing", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Tarifa", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Tipo Cliente", typeof(string)).AllowDBNull = true;
            return table;
        }
    }
}
