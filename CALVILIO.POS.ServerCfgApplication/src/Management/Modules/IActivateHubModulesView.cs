namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    /// <summary>
    /// Module activation view for a hub server installation.
    /// </summary>
    public interface IActivateHubModulesView : IActivateModulesView
    {
    }
}
