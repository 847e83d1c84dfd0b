/*
 * Holds a production document for editing: header fields, its lines and the chosen warehouse. It
 * also carries lookup lists for the editor: existing warehouses, measurement systems and warehouse
 * close dates. The constructor fills every array with an empty array and every nested object with
 * a new instance, so none of them starts null.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductionForEditionDTO : IWithIdentity
{
    public ProductionForEditionDTO()
    {
        this.Id = 0;
        // Date is non-nullable, so DateTime.MinValue is the starting value when no date has been
        // set.
        this.Date = DateTime.MinValue;
        this.DocumentNumber = string.Empty;
        this.Notes = string.Empty;
        this.Lines = new ProductionLineForEditionDTO[] { };
        this.Warehouse = new WarehouseInListDTO();
        this.ExistingWarehouses = new WarehouseInListDTO[] { };
        this.ExistingSystemOfMeasurement = new SystemOfMeasurementForProductDTO[] { };
        this.ExistingWarehouseCloseDates = new WarehouseCloseDateDTO[] { };
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    /// <summary>
    /// DocumentNumber and Notes allow null by type, but the constructor starts them as empty
    /// strings.
    /// </summary>
    public string? DocumentNumber { get; set; }
    public string? Notes { get; set; }
    public ProductionLineForEditionDTO[] Lines { get; set; }
    public WarehouseInListDTO Warehouse { get; set; }
    public WarehouseInListDTO[] ExistingWarehouses { get; set; }
    public SystemOfMeasurementForProductDTO[] ExistingSystemOfMeasurement { get; set; }
    public WarehouseCloseDateDTO[] ExistingWarehouseCloseDates { get; set; }
}
