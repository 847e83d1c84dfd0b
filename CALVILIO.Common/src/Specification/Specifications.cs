/*
 * Combinators that build boolean rules over T from other ISpecification<T> objects: logical and,
 * or, negation, and a rule that accepts everything. Constructors reject null parts through
 * DBC.Check.Require, and each exposes its parts so callers can inspect a composed rule. Evaluation
 * calls the parts' IsSatisfiedBy with the same candidate.
 */
namespace CALVILIO.Common.Specification
{
    #region AndSpecification
    public class AndSpecification<T> : SpecificationBase<T>
    {
        /// <summary>
        /// Both parts are read-only after construction, so a composed rule never changes.
        /// </summary>
        private readonly ISpecification<T> specification1;
        private readonly ISpecification<T> specification2;

        public AndSpecification(ISpecification<T> specification1, ISpecification<T> specification2)
        {
            DBC.Check.Require(specification1 != null, "specification1 debe ser != null");
            DBC.Check.Require(specification2 != null, "specification2 debe ser != null");

            this.specification1 = specification1;
            this.specification2 = specification2;
        }

        public ISpecification<T> Specification1 => specification1;

        public ISpecification<T> Specification2 => specification2;

        /// <summary>
        /// C# &amp;&amp; short-circuits: specification2 is not evaluated when specification1
        /// rejects t, so side effects in it may not run.
        /// </summary>
        public override bool IsSatisfiedBy(T t)
        {
            return specification1.IsSatisfiedBy(t) && specification2.IsSatisfiedBy(t);
        }
    }
    #endregion

    #region NotSpecification
    /// <summary>
    /// Inverts another rule's answer.
    /// </summary>
    public class NotSpecification<T> : SpecificationBase<T>
    {
        private readonly ISpecification<T> innerSpecification;

        public NotSpecification(ISpecification<T> innerSpecification)
        {
            DBC.Check.Require(innerSpecification != null, "innerSpecification debe ser != null");

            this.innerSpecification = innerSpecification;
        }

        public ISpecification<T> InnerSpecification => innerSpecification;

        public override bool IsSatisfiedBy(T t)
        {
            // Negating NullSpecification gives a rule that rejects everything.
            return !innerSpecification.IsSatisfiedBy(t);
        }
    }
    #endregion

    #region NullSpecification
    /// <summary>
    /// Accepts every candidate, including null and default values, so it is a neutral start for
    /// chaining And combinations.
    /// </summary>
    public class NullSpecification<T> : SpecificationBase<T>
    {
        public override bool IsSatisfiedBy(T t)
        {
            return true;
        }
    }
    #endregion

    #region OrSpecification
    /// <summary>
    /// Accepts a candidate that satisfies either part.
    /// </summary>
    public class OrSpecification<T> : SpecificationBase<T>
    {
        private readonly ISpecification<T> specification1;
        private readonly ISpecification<T> specification2;

        public OrSpecification(ISpecification<T> specification1, ISpecification<T> specification2)
        {
            DBC.Check.Require(specification1 != null, "specification1 debe ser != null");
            DBC.Check.Require(specification2 != null, "specification2 debe ser != null");

            this.specification1 = specification1;
            this.specification2 = specification2;
        }

        public ISpecification<T> Specification1 => specification1;

        public ISpecification<T> Specification2 => specification2;

        public override bool IsSatisfiedBy(T t)
        {
            // C# || short-circuits: specification2 runs only when specification1 rejects t.
            return specification1.IsSatisfiedBy(t) || specification2.IsSatisfiedBy(t);
        }
    }
    #endregion
}
