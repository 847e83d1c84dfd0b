namespace CALVILIO.POS.Domain.Services
{
    /// <summary>
    /// Data access for <see cref="SystemSettings"/>.
    /// </summary>
    public interface ISystemSettingsDAO
    {
        /// <summary>
        /// Gets the system settings.
        /// </summary>
        SystemSettings Get();
    }
}
