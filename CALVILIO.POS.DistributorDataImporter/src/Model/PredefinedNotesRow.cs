/*
 * Reads one predefined-note row from the import sheet as typed properties, each re-read from the
 * DataRow on access. Families and Categories come back as the raw cell text, not split into lists.
 * Priority follows the same optional-column rule as the other row types.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class PredefinedNotesRow : Row
    {
        public PredefinedNotesRow(DataRow row)
            : base(row)
        {
        }

        public string Text => row.GetString("Texto");
        public int? Priority
        {
            get
            {
                // Returns null when the Prioridad column is absent or the cell is empty. Otherwise
                // Convert.ToInt32 parses the text and throws on non-numeric values.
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
        public string Families => row.GetString("Familias");
        public string Categories => row.GetString("Categorías");
        public string ButtonText => row.GetString("Texto Botón");
        public Color Color => row.GetColor("Color");
        public string ImageFile => row.GetString("Imagen");
        public bool HasImage => !string.IsNullOrEmpty(ImageFile);
        /// <summary>
        /// Only checks that the Color text is non-empty. HasValidColor is the separate check
        /// through IsValidColor.
        /// </summary>
        public bool HasColor => !string.IsNullOrEmpty(row.GetString("Color"));
        public bool HasValidColor => row.IsValidColor("Color");
    }
}
