/*
 * Tests the static UnitOfWork against the shared SQLite database: session scoping, nesting, commit
 * and rollback, and the generic repository. xUnit shares one SqliteDatabase across the class but
 * makes a new class instance per test. So each test builds its own session factory, installs it in
 * UnitOfWork and starts with an empty Item table, and Dispose removes the factory afterwards.
 * Because UnitOfWork is static, these tests depend on xUnit running the tests of one class one at
 * a time.
 */
using System;
using System.Linq;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using Xunit;

namespace CALVILIO.Stack.Tests
{
    public class UnitOfWorkTests : IClassFixture<SqliteDatabase>, IDisposable
    {
        private readonly ISessionFactory factory;

        public UnitOfWorkTests(SqliteDatabase database)
        {
            // Initialize must come before any Start. The delete runs in its own unit of work so
            // rows left by earlier tests are gone.
            factory = database.BuildSessionFactory();
            UnitOfWork.Initialize(factory);
            using (UnitOfWork.Start())
            {
                UnitOfWork.CurrentSession.CreateSQLQuery("delete from Item").ExecuteUpdate();
            }
        }

        public void Dispose()
        {
            UnitOfWork.DisposeUnitOfWorkFactory();
        }

        /// <summary>
        /// Reads the stored names, sorted, in a fresh unit of work, so only what reached the
        /// database is seen.
        /// </summary>
        private static string[] StoredNames()
        {
            using (UnitOfWork.Start())
            {
                return new NHRepository<Item>().FindAll().Select(x => x.Name).OrderBy(x => x).ToArray();
            }
        }

        [Fact]
        public void Committed_work_is_stored_and_the_unit_of_work_ends_with_its_scope()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                new NHRepository<Item>().Save(new Item { Name = "a" });
                tx.Commit();
            }

            // Once the scope ends there is no current unit of work, so asking for its session
            // throws.
            Assert.Throws<InvalidOperationException>(() => UnitOfWork.CurrentSession);
            Assert.Equal(new[] { "a" }, StoredNames());
        }

        [Fact]
        public void A_transaction_left_by_an_exception_is_rolled_back()
        {
            Action work = () =>
            {
                using (UnitOfWork.Start())
                using (UnitOfWork.Current.BeginTransaction())
                {
                    UnitOfWork.CurrentSession.Save(new Item { Name = "lost" });
                    // Flush sends the insert inside the transaction, so the empty result below
                    // shows a rollback rather than an insert that never ran.
                    UnitOfWork.Current.Flush();
                    throw new ApplicationException();
                }
            };

            Assert.Throws<ApplicationException>(work);

            Assert.Empty(StoredNames());
        }

        [Fact]
        public void Rollback_discards_the_work()
        {
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                UnitOfWork.CurrentSession.Save(new Item { Name = "lost" });
                UnitOfWork.Current.Flush();
                tx.Rollback();
            }

            Assert.Empty(StoredNames());
        }

        [Fact]
        public void Start_inside_a_unit_of_work_joins_it()
        {
            using (UnitOfWork.Start())
            {
                // A plain Start inside a unit of work reuses the outer session, and ending the
                // inner scope must not close it.
                var session = UnitOfWork.CurrentSession;
                using (UnitOfWork.Start())
                {
                    Assert.Same(session, UnitOfWork.CurrentSession);
                }
                Assert.Same(session, UnitOfWork.CurrentSession);
                Assert.True(session.IsOpen);
            }
        }

        [Fact]
        public void A_nested_unit_of_work_has_its_own_session_and_hands_back_the_outer_one()
        {
            // With CreateNewOrNestUnitOfWork, the inner scope opens a session of its own, closes
            // it on exit and makes the outer one current again.
            using (UnitOfWork.Start(UnitOfWorkNestingOptions.CreateNewOrNestUnitOfWork))
            {
                var outer = UnitOfWork.CurrentSession;
                ISession inner;
                using (UnitOfWork.Start(UnitOfWorkNestingOptions.CreateNewOrNestUnitOfWork))
                {
                    inner = UnitOfWork.CurrentSession;
                    Assert.NotSame(outer, inner);
                }
                Assert.False(inner.IsOpen);
                Assert.Same(outer, UnitOfWork.CurrentSession);
            }
        }

        [Fact]
        public void A_transaction_begun_inside_another_commits_only_with_the_outer_one()
        {
            using (UnitOfWork.Start())
            using (UnitOfWork.Current.BeginTransaction())
            {
                using (var inner = UnitOfWork.Current.BeginTransaction())
                {
                    UnitOfWork.CurrentSession.Save(new Item { Name = "lost" });
                    // Committing the inner transaction does not commit. The outer one is disposed
                    // without Commit, so nothing is stored.
                    inner.Commit();
                }
            }

            Assert.Empty(StoredNames());
        }

        [Fact]
        public void Rolling_back_an_inner_transaction_makes_the_outer_commit_fail()
        {
            using (UnitOfWork.Start())
            using (var outer = UnitOfWork.Current.BeginTransaction())
            {
                using (var inner = UnitOfWork.Current.BeginTransaction())
                {
                    UnitOfWork.CurrentSession.Save(new Item { Name = "lost" });
                    inner.Rollback();
                }
                // After an inner rollback the outer transaction can no longer commit, and the save
                // is lost.
                Assert.Throws<InvalidOperationException>(() => outer.Commit());
            }

            Assert.Empty(StoredNames());
        }

        [Fact]
        public void Repository_reads_by_id_and_by_criteria()
        {
            int id;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var repository = new NHRepository<Item>();
                var item = new Item { Name = "b" };
                repository.Save(item);
                repository.Save(new Item { Name = "c" });
                tx.Commit();
                id = item.Id;
            }

            using (UnitOfWork.Start())
            {
                var repository = new NHRepository<Item>();
                Assert.Equal("b", repository.FindById(id).Name);
                // Only two rows exist, so id + 100 is absent and Get returns null.
                Assert.Null(repository.Get(id + 100));
                var found = repository.FindByCriteria(DetachedCriteria.For<Item>().Add(Restrictions.Eq("Name", "c")));
                Assert.Equal("c", found.Single().Name);
                repository.Delete(repository.Get(id));
                // The flush sends the delete before FindAll runs its query, which leaves only c.
                UnitOfWork.Current.Flush();
                Assert.Equal(new[] { "c" }, repository.FindAll().Select(x => x.Name));
            }
        }

        [Fact]
        public void No_unit_of_work_starts_once_the_factory_is_disposed()
        {
            // Disposing closes the factory and leaves UnitOfWork without one, so Start throws.
            UnitOfWork.DisposeUnitOfWorkFactory();

            Assert.True(factory.IsClosed);
            Assert.Throws<InvalidOperationException>(() => UnitOfWork.Start());
        }
    }
}
