namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    /// <summary>
    /// Module activation view for a standalone installation.
    /// </summary>
    public interface IActivateStandaloneModulesView : IActivateModulesView
    {
    }
}
