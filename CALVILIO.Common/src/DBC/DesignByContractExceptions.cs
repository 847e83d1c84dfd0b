/*
 * Defines the exceptions thrown for design-by-contract failures: a common base derived from
 * ApplicationException and four subclasses for preconditions, postconditions, assertions and
 * invariants. Each subclass exposes the three usual constructors (none, message, message plus
 * inner exception) and passes them straight to the base. Catching DesignByContractException
 * therefore covers every kind of contract failure, while catching a subclass narrows it to one
 * kind.
 */
using System;

namespace CALVILIO.Common.DBC
{
    /// <summary>
    /// base class for all the exceptions raised by the design by contract implementation
    /// </summary>
    public class DesignByContractException : ApplicationException
    {
        #region constructors
        /// <summary>
        /// The constructors are protected, so the base cannot be created directly; only a subclass
        /// such as PreconditionException can be thrown.
        /// </summary>
        protected DesignByContractException()
        {
        }
        protected DesignByContractException(string message) : base(message)
        {
        }

        protected DesignByContractException(string message, Exception inner) : base(message, inner)
        {
        }

        #endregion
    }

    public class PreconditionException : DesignByContractException
    {
        public PreconditionException()
        {
        }

        public PreconditionException(string message) : base(message)
        {
        }
        public PreconditionException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class PostconditionException : DesignByContractException
    {
        public PostconditionException()
        {
        }

        public PostconditionException(string message) : base(message)
        {
        }
        public PostconditionException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class AssertionException : DesignByContractException
    {
        public AssertionException()
        {
        }

        public AssertionException(string message) : base(message)
        {
        }
        public AssertionException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class InvariantException : DesignByContractException
    {
        public InvariantException()
        {
        }

        public InvariantException(string message) : base(message)
        {
        }
        public InvariantException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
