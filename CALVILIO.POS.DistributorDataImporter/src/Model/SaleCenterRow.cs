/*
 * Reads one sale-center row: name, price list, warehouse, button styling, and the rules for asking
 * for diners and an identifier. Row helpers turn those rules into WhenAskForTableCompanions and
 * WhenAskForFriendlyName values. Raw, validity and parsed views of the same cell sit side by side,
 * so callers can test HasValid* and report the raw text before reading the typed value. Pedir
 * Identificador and Prioridad are handled as optional columns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class SaleCenterRow : Row
    {
        public SaleCenterRow(DataRow row)
            : base(row)
        {
        }

        public string Name => row.GetString("Nombre");
        public string PriceList => row.GetString("Tarifa");
        public string Warehouse => row.GetString("Almacén");
        /// <summary>
        /// AskForCompanions and RawWhenAskForTableCompanions both return the same raw Pedir
        /// Comensales text.
        /// </summary>
        public string AskForCompanions => row.GetString("Pedir Comensales");
        public string ButtonText => row.GetString("Texto Botón");
        public string RawColor => row.GetString("Color");
        public string RawWhenAskForTableCompanions => row.GetString("Pedir Comensales");
        public string RawWhenAskForFriendlyName => row.GetString("Pedir Identificador");
        public bool HasValidColor => row.IsValidColor("Color");
        public bool HasValidWhenAskForTableCompanions => row.IsValidWhenAskTableCompanions("Pedir Comensales");
        public Color Color => row.GetColor("Color");
        public string ImageFile => row.GetString("Imagen");
        public string SaleLocations => row.GetString("Ubicaciones");
        public bool HasImage => !string.IsNullOrEmpty(ImageFile);
        public bool HasColor => !string.IsNullOrEmpty(row.GetString("Color"));
        public WhenAskForTableCompanions WhenAskForTableCompanions => row.GetWhenAskForTableCompanions("Pedir Comensales");
        /// <summary>
        /// Checks that the column exists before validating it, so a sheet without Pedir
        /// Identificador gives false without calling IsValidWhenAskForFriendlyName.
        /// </summary>
        public bool HasValidWhenAskForFriendlyName => 
            row.HasColumn("Pedir Identificador") && row.IsValidWhenAskForFriendlyName("Pedir Identificador");
        public WhenAskForFriendlyName WhenAskForFriendlyName => row.GetWhenAskForFriendlyName("Pedir Identificador");
        public bool? StartTakeOutOrderOnOpenTicket => row.GetNullableBool("Iniciar Ped. Tel.");
        public int? Priority
        {
            get
            {
                // Follows the same optional rule as the other row types: no Prioridad column or an
                // empty cell gives null, and any other text is parsed by Convert.ToInt32.
                if (!row.Table.Columns.Contains("Prioridad"))
                {
                    return default(int?);
                }

                string value = row.GetString("Prioridad");
                return string.IsNullOrEmpty(value)
                    ? default(int?)
                    : Convert.ToInt32(value);
            }
        }
        /// <summary>
        /// These test only whether the column exists. The cell itself may still be empty.
        /// </summary>
        public bool HasAskForTableCompanions => row.HasColumn("Pedir Comensales");
        public bool HasAskForFriendlyName => row.HasColumn("Pedir Identificador");
    }
}
