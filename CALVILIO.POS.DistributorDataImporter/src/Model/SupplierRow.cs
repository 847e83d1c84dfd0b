/*
 * Reads one supplier row. Identity, contact, address and accounting fields come back as plain
 * strings, and the four yes/no options as bool? through GetNullableBool. Each property reads its
 * cell anew from the DataRow, and Notas is returned as raw text.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class SupplierRow : Row
    {
        public SupplierRow(DataRow row)
            : base(row)
        {
        }

        public string BusinessName => row.GetString("Nombre Comercial");
        public string FiscalName => row.GetString("Nombre Fiscal");
        public string CIF => row.GetString("CIF");
        public string Phone => row.GetString("Teléfono");
        public string Email => row.GetString("Email");
        public string Web => row.GetString("Web");
        public string Street => row.GetString("Dirección");
        public string City => row.GetString("Población");
        public string Region => row.GetString("Provincia");
        public string ZipCode => row.GetString("Código Postal");
        public string AccountCode => row.GetString("Cuenta Contable");
        public bool? ApplySurcharge => row.GetNullableBool("Aplicar Recargo de Equivalencia");
        public bool? ShowSupplierProductsInPurchaseDocumentOnly => row.GetNullableBool("Mostrar Productos solo de este Proveedor en Documentos de Compra");
        public bool? WarnIfPurchaseDocumentAlreadtExists => row.GetNullableBool("Avisar al Crear un Documento de Compra con un Número de Documento Existente");
        public bool? HidePrices => row.GetNullableBool("Ocultar Precios al imprimir");
        public string Notes => row.GetString("Notas");
    }
}
