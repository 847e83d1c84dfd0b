/*
 * Describes a kitchen printer being edited: which system printer it uses, which preparation types
 * and sale centers it serves, which kinds of events it prints, and which print template it uses.
 * The constructor starts every flag off except sale-center coverage, and gives every list an
 * empty, non-null value.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class KitchenPrinterForEditionDTO
{
    public string Name { get; set; }
    public string SystemPrinter { get; set; }
    public PreparationTypeInListDTO[] PreparationTypes { get; set; }
    public bool PrintOrders { get; set; }
    public bool PrintCancellations { get; set; }
    public bool PrintMovements { get; set; }
    public bool PrintRequests { get; set; }
    /// <summary>
    /// Defaults to true while ValidSaleCenters is empty, so a new printer applies to every sale
    /// center until this flag is cleared.
    /// </summary>
    public bool ValidForAllSaleCenters { get; set; }
    public SaleCenterInListDTO[] ValidSaleCenters { get; set; }
    public PreparationTypeInListDTO[] AdditionalPreparationTypes { get; set; }
    public bool PrintSalesOrderInfo { get; set; }
    public bool PrintRequestedCourses { get; set; }
    public bool PrintCancellationReason { get; set; }
    public KitchenPrintTemplateInListDTO KitchenPrintTemplate { get; set; }
    public KitchenPrintTemplateInListDTO[] KitchenValidPrintTemplates { get; set; }

    public KitchenPrinterForEditionDTO()
    {
        this.Name = "";
        this.SystemPrinter = "";
        this.PreparationTypes = [];
        this.AdditionalPreparationTypes = [];
        this.ValidSaleCenters = [];
        this.ValidForAllSaleCenters = true;
        this.PrintSalesOrderInfo = false;
        this.PrintRequests = false;
        this.PrintOrders = false;
        this.PrintCancellations = false;
        this.PrintCancellationReason = false;
        this.PrintMovements = false;
        this.PrintRequestedCourses = false;
        // The selected template starts as a fresh instance rather than null, so readers of
        // KitchenPrintTemplate need no null check on a default object.
        this.KitchenPrintTemplate = new ();
        this.KitchenValidPrintTemplates = [];
    }
}
