/*
 * Identifies a movement source by an id and a MovementType, the same pair IMovementDAO uses to
 * look up and delete movements.
 */
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Domain.Warehouse
{
    public interface IMovementOrigin
    {
        int GetSourceId();

        MovementType GetMovementType();
    }
}
