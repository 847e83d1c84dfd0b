/*
 * Castle handler selector that resolves IOnlineReservationsAPI to the implementation matching the
 * configured reservation type. The type is read once from server settings in the constructor, so
 * later changes to the settings do not affect this instance.
 */
namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors;

using Castle.MicroKernel;
using global::System;
using global::System.Linq;

using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.OnlineReservations;

public class OnlineReservationAPISelector : IHandlerSelector
{
    private readonly OnlineReservationType reservationType;
    
    public OnlineReservationAPISelector(IObjectPersister<ServerSettings> settingsStore)
    {
        var settings = settingsStore.Load();
        this.reservationType = settings.OnlineReservationType;
    }

    public bool HasOpinionAbout(string key, Type service)
    {
        return service == typeof(IOnlineReservationsAPI);
    }

    public IHandler SelectHandler(string key, Type service, IHandler[] handlers)
    {
        // Returning null lets Castle fall back to its default choice of handler.
        if (this.reservationType == OnlineReservationType.None) { return null; }

        // The match is a substring test of the implementation class name against the enum member's
        // name, taking the first hit. When none matches, Check.Assert fails with the type named in
        // its message.
        var handler = handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.Contains(this.reservationType.ToString()));
        Check.Assert(handler != null, "No existe ninguna implementación de IOnlineReservationAPI para el tipo {0}".F(this.reservationType));
        return handler;
    }
}
