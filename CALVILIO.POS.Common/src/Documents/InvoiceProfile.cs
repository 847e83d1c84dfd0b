using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Documents{
/// <summary>
/// Representa los posibles perfiles de un ticket.
/// </summary>
    public enum InvoiceProfile{
/// <summary>
/// Representa el perfil de ticket que no ha sido migrado.
/// </summary>
        [LocalizableDescription("ENUM_TICKET_PROFILE_NON_MIGRATED")]
        NonMigrated,
/// <summary>
/// Representa el perfil de ticket que ha sido migrado.
/// </summary>
        [LocalizableDescription("ENUM_TICKET_PROFILE_MIGRATED")]
        Migrated
    }
}
