/*
 * Exposes one parameterless Get that returns the PreparationCounter.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPreparationCounterRepository
    {
        PreparationCounter Get();
    }
}
