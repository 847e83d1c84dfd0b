/*
 * Tests a SQL Server connection string by opening and closing a connection, and turns the outcome
 * into a CheckConnectionResult: OK, a category picked from the SQL error, or UNKNOWN_ERROR
 * carrying the exception.
 */
using CALVILIO.POS.ServerCfgApplication.Management.Server;
using Microsoft.Data.SqlClient;
using System;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class ConnectionChecker : IConnectionChecker
    {
        public CheckConnectionResult Check(string connectionString)
        {
            try
            {
                OpenTestConnection(connectionString);
                return CheckConnectionResult.OK;
            }
            catch (SqlException ex)
            {
                return CreateResultFromSqlException(ex);
            }
            catch (Exception ex)
            {
                return CheckConnectionResult.UNKNOWN_ERROR.WithException(ex);
            }
        }

        private static CheckConnectionResult CreateResultFromSqlException(SqlException sqlException)
        {
            // With no error entries there is nothing to classify.
            if (sqlException.Errors.Count == 0)
            {
                return CheckConnectionResult.UNKNOWN_ERROR.WithException(sqlException);
            }

            // Only the first error's class and number decide the category; later entries are
            // ignored.
            var errorClass = sqlException.Errors[0].Class;
            var errorCode = sqlException.Errors[0].Number;

            // Each class and number pair maps to one named result, and both must match: class 14
            // with another number falls through to UNKNOWN_ERROR.
            if (errorClass == 14 && errorCode == 18456)
            {
                return CheckConnectionResult.INVALID_CREDENTIALS.WithException(sqlException);
            }

            if (errorClass == 20 && errorCode == 233)
            {
                return CheckConnectionResult.INVALID_CREDENTIALS.WithException(sqlException);
            }

            if (errorClass == 20 && errorCode == -1)
            {
                return CheckConnectionResult.SERVER_OR_INSTANCE_NOT_FOUND.WithException(sqlException);
            }

            if (errorClass == 11 && errorCode == 4060)
            {
                return CheckConnectionResult.DATABASE_NOT_FOUND.WithException(sqlException);
            }

            return CheckConnectionResult.UNKNOWN_ERROR.WithException(sqlException);
        }

        private static void OpenTestConnection(string connectionString)
        {
            // The connection is disposed as soon as Open returns, so the check holds no connection
            // afterwards.
            using (SqlConnection conn = new SqlConnection())
            {
                conn.ConnectionString = connectionString;
                conn.Open();
            }
        }
    }
}
