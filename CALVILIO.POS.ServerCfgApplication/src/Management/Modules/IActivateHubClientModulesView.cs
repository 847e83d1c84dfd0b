namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    /// <summary>
    /// Module activation view for a hub client installation.
    /// </summary>
    public interface IActivateHubClientModulesView : IActivateModulesView
    {
    }
}
