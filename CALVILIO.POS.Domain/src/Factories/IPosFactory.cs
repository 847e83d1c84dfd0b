/*
 * Creates a POS with the given name and type.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
namespace CALVILIO.POS.Domain.Factories
{
    public interface IPosFactory
    {
        PosBase Create(string name, PosType type);
    }
}
