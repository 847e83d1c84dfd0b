/*
 * Exports every payment method as a "Formas de Pago" table with twenty-one columns. Each row is
 * built by position in the same order as CreateTable's columns. Flags are rendered as "Sí"/"No"
 * through FormatBool, and the button back color is converted with ToHtmlColor. The settings
 * argument is not consulted.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using System.Collections.Generic;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Export
{
    public class PaymentMethodExporter : ITableExporter
    {
        private readonly IPaymentMethodRepository repository;

        public PaymentMethodExporter(IPaymentMethodRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Public and static, so the same Sí/No text can be produced without an exporter instance:
        /// true gives "Sí" and false gives "No".
        /// </summary>
        public static string FormatBool(bool b)
        {
            return b ? @"Sí" : @"No";
        }

        public Common.Maybe<DataTable> GetTableToExport(ServerSettings settings)
        {
            var table = CreateTable();
            foreach (PaymentMethod x in repository.FindAll())
            {
                // Each entry matches the column at the same index. Adding or removing a value
                // without changing CreateTable shifts every later field into the wrong column, and
                // Rows.Add can then fail on type conversion. Priority fills an int column, and
                // MaxAllowedPayment fills the only nullable numeric column.
                // RequiredCustomerType.Name goes into a string column that rejects null.
                var row = new List<object>
                {
                    x.Name,
                    x.Style.Text,
                    "", // Imagen. No manejada.
                    x.Style.BackColor.ToHtmlColor(),
                    x.Priority,
                    FormatBool(x.IsValidForSale),
                    FormatBool(x.IsValidForPurchase),
                    FormatBool(x.GiveChange),
                    FormatBool(x.AllowOverPaid),
                    FormatBool(x.OpenCashDrawer),
                    FormatBool(x.IncludeInBalance),
                    FormatBool(x.RegisterTip),
                    FormatBool(x.ExtractTipFromCashdrawer),
                    FormatBool(x.IncludeTipInBalance),
                    FormatBool(x.AllowExtraInformation),
                    FormatBool(x.RequireCustomer),
                    x.RequiredCustomerType.Name,
                    x.MaxAllowedPayment,
                    FormatBool(x.IsValidForPhoneOrder),
                    FormatBool(x.IsRefundVoucher),
                    FormatBool(x.IsValidForRefund),
                };
                table.Rows.Add(row.ToArray());
            }
            return table;
        }

        /// <summary>
        /// Only Texto Botón, Imagen and Máximo Permitido accept null. Every other column makes
        /// Rows.Add throw when given null.
        /// </summary>
        private static DataTable CreateTable()
        {
            var table = new DataTable("Formas de Pago");

            table.Columns.Add("Nombre", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Texto Botón", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Imagen", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Color", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Prioridad", typeof(int)).AllowDBNull = false;
            table.Columns.Add("Documentos de Venta", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Documentos de Compra", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Dar Cambio", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Pagar Más del Total", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Abrir Cajón", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Incluir en Arqueo", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Registrar Propina", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Extraer Propina Cajón", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Incluir Propina en Arqueo", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Información Adicional", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Requiere Cliente", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Tipo Cliente", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Máximo Permitido", typeof(decimal)).AllowDBNull = true;
            table.Columns.Add("Pedidos Telefónicos", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Imprimir Vale Devolución", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Válido para Devolución", typeof(string)).AllowDBNull = false;
            return table;
        }
    }
}
