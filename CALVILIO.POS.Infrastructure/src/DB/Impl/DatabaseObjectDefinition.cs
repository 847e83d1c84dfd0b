/*
 * Wraps one database object's creation command, and a precondition check rejects null or empty
 * text.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl
{
    public class DatabaseObjectDefinition
    {
        public string Command { get; private set; }

        public DatabaseObjectDefinition(string command)
        {
            Check.Require(!string.IsNullOrEmpty(command), "El comando no puede ser nulo o vacío.");
            Command = command;
        }
    }
}
