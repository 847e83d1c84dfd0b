/*
 * Lists active hub comms as HubCommsDTO records.
 */
using CALVILIO.POS.Bus.Hub.DTOs;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
    public interface IHubCommsDAO
    {
        IEnumerable<HubCommsDTO> FindActives();
    }
}
