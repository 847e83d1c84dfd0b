/*
 * Validates scale counter data without saving it, and returns the validator's notification.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.ScaleSystem;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters;

public class ValidateScaleCounterHandler : AutoCommitMessageHandler<ValidateScaleCounterRequest>
{
	private readonly IScaleCounterValidator validator;

	public ValidateScaleCounterHandler(IScaleCounterValidator validator)
	{
		this.validator = validator;
	}

	/// <summary>
	/// The request data is passed unchanged to the validator. Its result becomes the response's
	/// Notification.
	/// </summary>
	protected override AbstractMessage Process(ValidateScaleCounterRequest request)
		=> new ValidateScaleCounterResponse
		{
			Notification = this.validator.Validate(request.Data)
		};
}
