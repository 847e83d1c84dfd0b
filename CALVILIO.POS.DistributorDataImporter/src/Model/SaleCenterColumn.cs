/*
 * Holds the sheet name and column headers for sale centers. These cover price list, warehouse,
 * prompts on opening and button appearance. "Tarifa" and "Almacén" reuse the texts found in
 * CustomerColumn and CostPriceByWarehouseColumn.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model;

public static class SaleCenterColumn
{
    public const string TABLE_NAME = "Centros de Venta";

    public const string NAME = "Nombre";
    public const string PRICE_LIST = "Tarifa";
    public const string WAREHOUSE = "Almacén";
    public const string ASK_FOR_COMPANIONS = "Pedir Comensales";
    public const string ASK_FOR_FRIENDLY_NAME = "Pedir Identificador";
    public const string BUTTON_TEXT = "Texto Botón";
    public const string COLOR = "Color";
    public const string IMAGE = "Imagen";
    /// <summary>
    /// This is one header holding the center's locations.
    /// </summary>
    public const string SALE_LOCATIONS = "Ubicaciones";
    public const string PRIORITY = "Prioridad";
    public const string START_TAKE_OUT_ORDER_ON_OPEN_TICKET = "Iniciar Ped. Tel.";
}
