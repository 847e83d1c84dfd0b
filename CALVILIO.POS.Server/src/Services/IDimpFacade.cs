/*
 * Imports from Excel bytes and exports to a byte array, with no other inputs.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IDimpFacade
    {
        void Import(byte[] excelContent);
        byte[] Export();
    }
}
