/*
 * Logs a user in by user id. The session helper receives login parameters whose user lookup is a
 * deferred repository call by id, and the helper's result becomes the response.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Services;

public class FingerprintLoginHandler : AutoCommitMessageHandler<FingerprintLoginRequest>
{
	private readonly ILoginSessionHelper helper;
	private readonly IUserRepository userRepository;

	public FingerprintLoginHandler(IUserRepository userRepository, ILoginSessionHelper helper)
	{
		this.helper = helper;
		this.userRepository = userRepository;
	}

	protected override AbstractMessage Process(FingerprintLoginRequest request)
	{
		// The initial empty value is always overwritten by the out argument before it is read.
		var message = string.Empty;
		var session = helper.TryGetSession(new LoginParams(request.Sender, "",
			request.DefaultLanguageCode, false, "", () => userRepository.FindById(request.UserId)), out message);
		// Success mirrors whether a session was returned, and the helper's message becomes the
		// error text.
		return new FingerprintLoginResponse { Session = session, Success = session != null, ErrorMessage = message };
	}
}
