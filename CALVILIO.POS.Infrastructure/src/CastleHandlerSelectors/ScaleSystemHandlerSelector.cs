namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors;

using Castle.MicroKernel;
using global::System;
using global::System.Linq;

using CALVILIO.POS.Common.Restaurant;

public class ScaleSystemHandlerSelector : IHandlerSelector
{
    public bool HasOpinionAbout(string key, Type service)
    {
        // This claims every interface whose full name contains "Scale", including any such
        // interface in an unrelated namespace.
        return service.FullName != null && service.FullName.Contains("Scale") && service.IsInterface;
    }

    public ScaleType ScaleType { get; set; }

    public IHandler SelectHandler(string key, Type service, IHandler[] handlers)
    {
        // Dibal selects the Dibal implementation and every other value selects Epelsa, so scale
        // types are not told apart beyond that.
        if (ScaleType == ScaleType.Dibal)
        {
            // FirstOrDefault returns null when no class name matches, which leaves the choice to
            // Castle's default.
            return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.Contains("Dibal"));
        }

        return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.Contains("Epelsa"));
    }
}
