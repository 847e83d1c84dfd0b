// Stand-in for Microsoft.Data.SqlClient.SqlError (SQL Server over PostgreSQL): one error of a
// SqlException, numbered as SQL Server numbers it.
namespace Microsoft.Data.SqlClient
{
    public sealed class SqlError
    {
        internal SqlError(int number, byte state, byte errorClass, string message)
        {
            Number = number;
            State = state;
            Class = errorClass;
            Message = message;
        }

        public int Number { get; }

        public byte State { get; }

        public byte Class { get; }

        public string Message { get; }

        public override string ToString() => Message;
    }
}
