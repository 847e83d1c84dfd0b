/*
 * Lifecycle contract for a server-side manager with three parameterless void calls, Start, Awake
 * and Stop. It has the same shape as the occupancy-stats and online-reservation managers.
 */
using System.ServiceModel;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Tickets;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface IMyAgoraManager
    {
        void Start();

        void Awake();

        void Stop();
    }
}
