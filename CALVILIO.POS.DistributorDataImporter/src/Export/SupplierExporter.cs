/*
 * Exports each supplier as one row of the "Proveedores" table. The row holds identity and contact
 * fields, the address split into street, city, region and postal code, the account code, four
 * settings shown as "Sí"/"No" and the notes. All columns are added by name, so they are
 * string-typed and receive values by position.
 */
using System.Data;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class SupplierExporter : ITableExporter
{
  private readonly ISupplierRepository supplierRepository;

  public SupplierExporter(ISupplierRepository supplierRepository)
  {
    this.supplierRepository = supplierRepository;
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    DataTable table = CreateTable();
    
    foreach(Supplier supplier in supplierRepository.FindAll())
    {
      // The order here must match the 16 column names in CreateTable. Changing a field here
      // without changing it there moves data into the wrong column.
      var row = new List<object>
      {
        supplier.FiscalName,
        supplier.BusinessName,
        supplier.Cif,
        supplier.Telephone,
        supplier.Email,
        supplier.Web,
        supplier.Address.Street,
        supplier.Address.City,
        supplier.Address.Region,
        supplier.Address.ZipCode,
        supplier.AccountCode,
        supplier.ApplySurcharge ? "Sí" : "No",
        supplier.ShowSupplierProductsInPurchaseDocumentOnly ? "Sí" : "No",
        supplier.WarnIfPurchaseDocumentAlreadyExists ? "Sí" : "No",
        supplier.HidePrices ? "Sí" : "No",
        supplier.Notes
      };
      
      table.Rows.Add(row.ToArray());
    }
    
    return table;
  }

  private static DataTable CreateTable()
  {
    var table = new DataTable("Proveedores")
    {
      Columns =
      {
        "Nombre Fiscal",
        "Nombre Comercial",
        "CIF",
        "Teléfono",
        "Email",
        "Web",
        "Dirección",
        "Población",
        "Provincia",
        "Código Postal",
        "Cuenta Contable",
        "Aplicar Recargo de Equivalencia",
        "Mostrar Productos solo de este Proveedor en Documentos de Compra",
        "Avisar al Crear un Documento de Compra con un Número de Documento Existente",
        "Ocultar Precios al imprimir",
        "Notas"
      }
    };
    
    return table;
  }
}
