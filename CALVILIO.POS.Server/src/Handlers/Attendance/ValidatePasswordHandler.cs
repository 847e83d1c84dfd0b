/*
 * Checks a password against the one the user holds for the sender's machine type, converted with
 * ToCommon, and answers Valid true or false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Attendance.Messages;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Attendance
{
    public class ValidatePasswordHandler : AutoCommitMessageHandler<ValidatePasswordRequest>
    {
        private readonly IUserRepository userRepository;

        public ValidatePasswordHandler(IUserRepository userRepository)
        {
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(ValidatePasswordRequest request)
        {
            var user = this.userRepository.FindById(request.UserId);
            // The null-conditional gives null for an unknown user instead of throwing.
            var passwordOfMachineType = user?.GetPasswordFor(request.Sender.MachineType.ToCommon());

            // The user != null test matters: an unknown user with a null Password would otherwise
            // compare null == null and pass.
            return new ValidatePasswordResponse
            {
                Valid = user != null && passwordOfMachineType == request.Password
            };            
        }
    }
}
