/*
 * Logs a user in by card number. The session helper receives login parameters whose user lookup is
 * a deferred repository call by card number, and the helper's result is turned into the response.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Services;

public class CardLoginHandler : AutoCommitMessageHandler<CardLoginRequest>
{
	private readonly ILoginSessionHelper helper;
	private readonly IUserRepository userRepository;

	public CardLoginHandler(IUserRepository userRepository, ILoginSessionHelper helper)
	{
		this.helper = helper;
		this.userRepository = userRepository;
	}

	protected override AbstractMessage Process(CardLoginRequest request)
	{
		var session = helper.TryGetSession(new LoginParams(request.Sender, "",
			request.DefaultLanguageCode, false, "", () => userRepository.FindByCardNumber(request.CardNumber)), out var message);
		return new CardLoginResponse { Session = session, Success = session != null, ErrorMessage = message };
	}
}
