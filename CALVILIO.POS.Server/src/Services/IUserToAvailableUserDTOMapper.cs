/*
 * Maps a User to an AvailableUserDTO, taking the machine type as additional input.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services;

public interface IUserToAvailableUserDTOMapper
{
    AvailableUserDTO Map(User user, MachineType type);
}
