/*
 * Predicate contract; contravariant T lets a specification of a base type test derived objects.
 */
namespace CALVILIO.Common.Specification
{
    public interface ISpecification<in T>
    {
        bool IsSatisfiedBy(T t);
    }
}
