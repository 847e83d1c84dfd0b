/*
 * Confirms that the password sent by the current user matches that user's stored web-admin
 * password. The user is looked up from the sender's UserId, which must be present. Only the
 * boolean from PasswordMatches is returned.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.ConfirmUserPassword;

using System.Security.Cryptography;
using System.Text;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

public class ConfirmUserPasswordHandler : AbstractMessageHandler<ConfirmUserPasswordRequest>
{
    private readonly IUserRepository repository;

    public ConfirmUserPasswordHandler(IUserRepository repository)
    {
        this.repository = repository;
    }

    public override AbstractMessage Handle(ConfirmUserPasswordRequest message)
    {
        var idUser = message.Sender.UserId!.Value;
        var currentUser = repository.FindById(idUser);

        return new ConfirmUserPasswordResponse
        {
            IsValid = PasswordMatches(message.UserPassword, currentUser.WebAdminPassword)
        };
    }

    /// <summary>
    /// A user with no stored password never matches. Otherwise both strings are compared as UTF-8
    /// bytes with FixedTimeEquals, whose running time does not depend on where the bytes differ.
    /// Different lengths give false.
    /// </summary>
    private static bool PasswordMatches(string given, string? stored)
    {
        if (stored == null)
        {
            return false;
        }

        return CryptographicOperations.FixedTimeEquals(
            Encoding.UTF8.GetBytes(given),
            Encoding.UTF8.GetBytes(stored));
    }
}
