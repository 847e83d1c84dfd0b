/*
 * Carries a supplier for editing: names, Cif, contacts, address, account code, and surcharge and
 * display flags. It also records which POS groups the supplier is valid for, through
 * IAssignableDTOToPosGroups. ExistingPosGroups lists the groups offered for selection, next to the
 * chosen ValidPosGroups.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SupplierForEditionDTO : IWithIdentity,IAssignableDTOToPosGroups
{
    public SupplierForEditionDTO()
    {
        Id = 0;
        FiscalName = "";
        BusinessName = "";
        Cif = "";
        Email = "";
        Web = "";
        Telephone = "";
        ContactPersons = [];
        AccountCode = "";
        Address = new AddressDTO();
        ApplySurcharge = false;
        // ValidForAllPosGroups starts false here, while SetPosGroupsToMultipleWarehousesParamsDTO
        // starts it true.
        ValidForAllPosGroups = false;
        ValidPosGroups = [];
        ExistingPosGroups = [];
        Notes = string.Empty;
        ShowSupplierProductsInPurchaseDocumentOnly = false;
        WarnIfPurchaseDocumentAlreadyExists = false;
        HidePrices = false;
    }
    public int Id { get; set; }
    public string FiscalName { get; set; }
    public string BusinessName { get; set; }
    public string Cif { get; set; }
    public string Email { get; set; }
    public string Web { get; set; }
    public string Telephone { get; set; }
    public ContactPersonDTO[] ContactPersons { get; set; }
    public AddressDTO Address { get; set; }
    public bool ApplySurcharge { get; set; }
    public PosGroupInListDTO[] ValidPosGroups { get; set; }
    public bool ValidForAllPosGroups { get; set; }
    public PosGroupInListDTO[] ExistingPosGroups { get; set; }
    public string AccountCode { get; set; }

    public string Notes { get; set; }
    public bool ShowSupplierProductsInPurchaseDocumentOnly { get; set; }
    public bool WarnIfPurchaseDocumentAlreadyExists { get; set; }
    public WarehouseInListDTO[] ExistingWarehouses { get; set; }
    public bool HidePrices { get; set; }
}
