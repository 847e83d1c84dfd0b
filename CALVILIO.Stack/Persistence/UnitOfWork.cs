using System;
using NHibernate;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// Entry point to the unit of work of the calling thread. A unit of work holds one NHibernate
    /// session: Start opens it, the transactions begun on it commit or roll back, and disposing the
    /// unit of work rolls back what was not committed and closes the session.
    /// </summary>
    public static class UnitOfWork
    {
        private static ISessionFactory sessionFactory;

        /// <summary>
        /// Each thread has its own chain of units of work; the innermost one is current.
        /// </summary>
        [ThreadStatic]
        private static NHibernateUnitOfWork current;

        /// <summary>
        /// Sets the factory that opens the session of every unit of work started from now on.
        /// </summary>
        public static void Initialize(ISessionFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }
            sessionFactory = factory;
        }

        /// <summary>
        /// Joins the unit of work already started on this thread, or starts one.
        /// </summary>
        public static IUnitOfWork Start()
        {
            return Start(UnitOfWorkNestingOptions.ReturnExistingOrCreateUnitOfWork);
        }

        public static IUnitOfWork Start(UnitOfWorkNestingOptions nestingOptions)
        {
            if (current != null && nestingOptions == UnitOfWorkNestingOptions.ReturnExistingOrCreateUnitOfWork)
            {
                // Disposing the joined handle leaves the unit of work it joined running.
                return new JoinedUnitOfWork(current);
            }

            if (sessionFactory == null)
            {
                throw new InvalidOperationException("No se puede iniciar una unidad de trabajo: la factoría de sesiones no está configurada");
            }

            current = new NHibernateUnitOfWork(sessionFactory.OpenSession(), current);
            return current;
        }

        /// <summary>
        /// The innermost unit of work of this thread; throws when none was started.
        /// </summary>
        public static IUnitOfWork Current
        {
            get
            {
                if (current == null)
                {
                    throw new InvalidOperationException("No hay ninguna unidad de trabajo iniciada en este hilo");
                }
                return current;
            }
        }

        /// <summary>
        /// The session of the current unit of work.
        /// </summary>
        public static ISession CurrentSession
        {
            get { return ((NHibernateUnitOfWork)Current).Session; }
        }

        /// <summary>
        /// Disposes the session factory; units of work cannot start again until Initialize runs.
        /// </summary>
        public static void DisposeUnitOfWorkFactory()
        {
            var factory = sessionFactory;
            sessionFactory = null;
            factory?.Dispose();
        }

        /// <summary>
        /// Called when a unit of work ends: the one it was nested in becomes current again.
        /// </summary>
        internal static void End(NHibernateUnitOfWork unitOfWork)
        {
            if (current == unitOfWork)
            {
                current = unitOfWork.Previous;
            }
        }
    }
}
