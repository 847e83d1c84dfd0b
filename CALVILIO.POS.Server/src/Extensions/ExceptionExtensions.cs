/*
 * Classifies database failures by walking an exception's InnerException chain to the first
 * SqlException and checking whether any of its errors carries a given SQL Server error number. The
 * deadlock and timeout checks together make up the transient-error test. The unique-violation
 * check accepts either of two error numbers, one for a unique constraint and one for a unique
 * index.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Server.Extensions
{
    public static class ExceptionExtensions
    {
        private const int SQL_DEAD_LOCK_NUMBER = 1205;
        private const int SQL_TIMEOUT_NUMBER = -2;
        private const int SQL_UNIQUE_INDEX_VIOLATION_NUMBER = 2601;
        private const int SQL_UNIQUE_CONSTRAINT_VIOLATION_NUMBER = 2627;

        public static SqlException UnWrapSqlException(this Exception exception)
        {
            // Walks from the outer exception inward and returns the outermost SqlException it
            // finds. It returns null when no exception in the chain is a SqlException, or when the
            // argument itself is null.
            for (Exception actualException = exception; actualException != null; actualException = actualException.InnerException)
            {
                if (actualException is SqlException)
                    return actualException as SqlException;
            }
            return null;
        }

        public static bool IsSqlDeadlock(this Exception ex)
        {
            SqlException sqlEx = UnWrapSqlException(ex);
            // Every error in the collection is checked, not only the first one, so a deadlock
            // reported alongside other errors still counts.
            if (sqlEx != null)
                return sqlEx.Errors.Cast<SqlError>().Any(x => x.Number == SQL_DEAD_LOCK_NUMBER);
            return false;
        }

        public static bool IsSqlTimeout(this Exception ex)
        {
            SqlException sqlEx = UnWrapSqlException(ex);
            if (sqlEx != null)
                return sqlEx.Errors.Cast<SqlError>().Any(x => x.Number == SQL_TIMEOUT_NUMBER);
            return false;
        }

        public static bool IsSqlTransientError(this Exception ex)
        {
            // Only deadlocks and timeouts count as transient here; any other SQL error returns
            // false.
            return ex.IsSqlDeadlock() || ex.IsSqlTimeout();
        }

        public static bool IsUniqueViolation(this Exception ex)
        {
            SqlException sqlEx = UnWrapSqlException(ex);
            if (sqlEx != null)
                return sqlEx.Errors.Cast<SqlError>().Any(x => x.Number.IsIn(SQL_UNIQUE_CONSTRAINT_VIOLATION_NUMBER, SQL_UNIQUE_INDEX_VIOLATION_NUMBER));
            return false;
        }
    }
}
