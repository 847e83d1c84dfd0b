/*
 * Passes the request's time frames to the injected validator twice, once for errors and once for
 * warnings. Both results are returned in a single response, and the rules themselves live in the
 * ITimeFramesValidator implementation.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    public class ValidateTimeFramesHandler : AutoCommitMessageHandler<ValidateTimeFramesRequest>
    {
        private readonly ITimeFramesValidator validator;

        public ValidateTimeFramesHandler(ITimeFramesValidator validator)
        {
            this.validator = validator;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(ValidateTimeFramesRequest request)
        {
            return new ValidateTimeFramesResponse()
            {
                Errors = validator.GetErrors(request.TimeFrames),
                Warnings = validator.GetWarnings(request.TimeFrames),
            };
        }
    }
}
