/*
 * Tries to get a session for a login, with errorMessage as an out parameter.
 */
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Services;

public interface ILoginSessionHelper
{
    SessionDTO TryGetSession(LoginParams @params, out string errorMessage);
}
