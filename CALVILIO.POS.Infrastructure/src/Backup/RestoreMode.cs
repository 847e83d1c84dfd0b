/*
 * Restore modes separate backups from this installation and from another one, each tagged with a
 * localizable description key.
 */
namespace CALVILIO.POS.Infrastructure.Backup
{
    #region Usings

    using CALVILIO.POS.Common.Localization;

    #endregion

    public enum RestoreMode
    {
        [LocalizableDescription("ENUM_RESTORE_MODE_SAME_LOCAL")]
        FromSameInstallation,

        [LocalizableDescription("ENUM_RESTORE_MODE_OTHER_LOCAL")]
        FromOtherInstallation
    }
}
