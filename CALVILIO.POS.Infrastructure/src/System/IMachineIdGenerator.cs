/*
 * Produces this machine's ID and lists the machine IDs accepted as valid.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IMachineIdGenerator
    {
        string Generate();
        string[] GetAllValidMachineIDs();
    }
}
