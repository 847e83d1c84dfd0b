/*
 * Wraps one DataRow from the payment-method sheet and exposes its cells as typed properties,
 * re-reading the row on every access through the GetString, GetColor, GetNullableBool and
 * GetNullableDecimal helpers. Nothing is cached, so a later change to the DataRow shows up in the
 * next read. Yes/no options come back as bool? rather than bool. Most Has* members test the raw
 * cell text for emptiness, while HasValidColor delegates to IsValidColor, so HasColor and
 * HasValidColor can disagree for a filled Color cell. RowIndex, inherited from Row, gives the
 * sheet row for messages.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class PaymentMethodRow : Row
    {
        public PaymentMethodRow(DataRow row)
            : base(row)
        {
        }

        public string Name => row.GetString("Nombre");
        public string StyleText => row.GetString("Texto Botón");
        public Color Color => row.GetColor("Color");
        public string ImageFile => row.GetString("Imagen");
        public int? Priority
        {
            get
            {
                // Prioridad is an optional column. When the sheet lacks it, the priority is null
                // and the missing column is never read.
                if (!row.Table.Columns.Contains("Prioridad"))
                {
                    return default(int?);
                }

                // An empty cell also gives null. Any other text goes through Convert.ToInt32, so
                // "3" yields 3, while non-numeric text such as "alta" throws FormatException.
                string value = row.GetString("Prioridad");
                return string.IsNullOrEmpty(value)
                    ? default(int?)
                    : Convert.ToInt32(value);
            }
        }
        public bool? IsValidForSale => row.GetNullableBool("Documentos de Venta");
        public bool? IsValidForPurchase => row.GetNullableBool("Documentos de Compra");
        public bool? IsValidForPhoneOrder => row.GetNullableBool("Pedidos Telefónicos");
        public bool? GiveChange => row.GetNullableBool("Dar Cambio");
        public bool? AllowOverpaid => row.GetNullableBool("Pagar Más del Total");
        public bool? OpenCashdrawer => row.GetNullableBool("Abrir Cajón");
        public bool? IncludeInBalance => row.GetNullableBool("Incluir en Arqueo");
        public bool? IncludeTipInBalance => row.GetNullableBool("Incluir Propina en Arqueo");
        public bool? RegisterTip => row.GetNullableBool("Registrar Propina");
        public bool? ExtractTip => row.GetNullableBool("Extraer Propina Cajón");
        public bool? ExtraInformation => row.GetNullableBool("Información Adicional");
        public bool? RequireCustomer => row.GetNullableBool("Requiere Cliente");
        public string CustomerType => row.GetString("Tipo Cliente");
        /// <summary>
        /// Checks only the raw text, so it is true for any non-empty Tipo Cliente value, whatever
        /// it contains.
        /// </summary>
        public bool HasCustomerType => !string.IsNullOrEmpty(row.GetString("Tipo Cliente"));

        public bool HasStyleText => !string.IsNullOrEmpty(StyleText);
        /// <summary>
        /// True whenever the Color cell has text. Whether that text passes IsValidColor is the
        /// separate HasValidColor check.
        /// </summary>
        public bool HasColor => !string.IsNullOrEmpty(row.GetString("Color"));
        public bool HasImage => !string.IsNullOrEmpty(ImageFile);
        public bool HasValidColor => row.IsValidColor("Color");
        public decimal? MaxAllowedPayment => row.GetNullableDecimal("Máximo Permitido", 2);
        /// <summary>
        /// Tests the raw text rather than the parsed MaxAllowedPayment, so a filled cell counts
        /// whatever GetNullableDecimal makes of it.
        /// </summary>
        public bool HasMaxAllowedPayment => !string.IsNullOrEmpty(row.GetString("Máximo Permitido"));
        public bool? IsRefundVoucher => row.GetNullableBool("Imprimir Vale Devolución");
        public bool? IsValidForRefund => row.GetNullableBool("Válido para Devolución");
    }
}
