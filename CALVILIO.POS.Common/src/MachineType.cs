/*
 * Kinds of machine; Pos is set to 0 and the others count up.
 */
namespace CALVILIO.POS.Common
{
    public enum MachineType
    {
        Pos = 0,
        Server,
        SmartphoneOrTablet,
        KitchenDisplay,
        WebAdmin,
        WarehouseSmartphone
    }
}
