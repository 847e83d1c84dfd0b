namespace CALVILIO.POS.Infrastructure.DB
{
    // Provides a mechanism to safely execute commands against the database
    public interface IDBGateway
    {
        /// <summary>
        /// Runs the commands against a database context.
        /// </summary>
        void Execute(Action<IDBContext> commands);
    }
}
