/*
 * Exports each sale center as one row of the "Centros de Venta" table. The two enum settings, when
 * to ask for table companions and when to ask for a friendly name, are turned into fixed Spanish
 * labels. Locations are joined with ", " and booleans become "Sí"/"No" through FormatBool.
 */
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.DistributorDataImporter.Export;

public class SaleCenterExporter : ITableExporter
{
  private readonly ISaleCenterRepository saleCenterRepository;

  public SaleCenterExporter(ISaleCenterRepository saleCenterRepository)
  {
    this.saleCenterRepository = saleCenterRepository;
  }

  /// <summary>
  /// Gives the "Sí"/"No" text used for boolean cells. It is public and static, so other code can
  /// share the same labels.
  /// </summary>
  public static string FormatBool(bool b)
  {
    return b ? "Sí" : "No";
  }

  public Maybe<DataTable> GetTableToExport(ServerSettings settings)
  {
    DataTable table = CreateTable();

    foreach (SaleCenter saleCenter in saleCenterRepository.FindAll())
    {
      string askForTableCompanions = "";
      // Each known value maps to its label. Any other value reaches the default branch, which
      // throws and stops the whole export rather than writing a blank cell.
      switch (saleCenter.AskForTableCompanions)
      {
        case CALVILIO.POS.Common.Restaurant.WhenAskForTableCompanions.Never:
          askForTableCompanions = "Nunca";
          break;

        case CALVILIO.POS.Common.Restaurant.WhenAskForTableCompanions.OnOpenDocument:
          askForTableCompanions = "Al Abrir";
          break;

        case CALVILIO.POS.Common.Restaurant.WhenAskForTableCompanions.OnCloseDocument:
          askForTableCompanions = "Al Cerrar";
          break;

        default:
          throw new ArgumentException("No se puede exportar el valor {0}".F(saleCenter.AskForTableCompanions));
      }

      string askForFriendlyName = "";
      // Mapped the same way as the companions setting, with ticket-specific labels. An unmapped
      // value also throws here.
      switch (saleCenter.AskForFriendlyName)
      {
        case CALVILIO.POS.Common.Restaurant.WhenAskForFriendlyName.Never:
          askForFriendlyName = "Nunca";
          break;

        case CALVILIO.POS.Common.Restaurant.WhenAskForFriendlyName.OnOpenTicket:
          askForFriendlyName = "Al Abrir Ticket";
          break;

        case CALVILIO.POS.Common.Restaurant.WhenAskForFriendlyName.OnCloseTicket:
          askForFriendlyName = "Al Cerrar Ticket";
          break;

        default:
          throw new ArgumentException("No se puede exportar el valor {0}".F(saleCenter.AskForFriendlyName));
      }

      // The values follow CreateTable's column order. The "Imagen" cell is empty, and Priority
      // goes into the int-typed "Prioridad" column.
      var row = new List<object>
      {
        saleCenter.Name,
        saleCenter.PriceList.Name,
        saleCenter.Warehouse.Name,
        askForTableCompanions,
        askForFriendlyName,
        saleCenter.Style.Text,
        saleCenter.Style.BackColor.ToHtmlColor(),
        "",
        string.Join(", ", saleCenter.Locations.Select(l => l.Name)),
        saleCenter.Priority,
        FormatBool(saleCenter.StartTakeOutOrderOnOpenTicket)
      };

      table.Rows.Add(row.ToArray());
    }

    return table;
  }

  /// <summary>
  /// Sale centers may have an empty Color, Imagen and Ubicaciones, but every other text column
  /// rejects DBNull.
  /// </summary>
  private static DataTable CreateTable()
  {
    var table = new DataTable("Centros de Venta");

    table.Columns.Add("Nombre", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Tarifa", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Almacén", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Pedir Comensales", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Pedir Identificador", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Texto Botón", typeof(string)).AllowDBNull = false;
    table.Columns.Add("Color", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Imagen", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Ubicaciones", typeof(string)).AllowDBNull = true;
    table.Columns.Add("Prioridad", typeof(int)).AllowDBNull = true;
    table.Columns.Add("Iniciar Ped. Tel.", typeof(string)).AllowDBNull = false;

    return table;
  }
}
