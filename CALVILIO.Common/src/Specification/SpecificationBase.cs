namespace CALVILIO.Common.Specification
{
    /// <summary>
    /// Base of the composable specifications: And builds the combined rule.
    /// </summary>
    public abstract class SpecificationBase<T> : ISpecification<T>
    {
        public abstract bool IsSatisfiedBy(T t);

        public SpecificationBase<T> And(ISpecification<T> specification)
        {
            return new AndSpecification<T>(this, specification);
        }
    }
}
