/*
 * Validation request that carries MultipleUserProfileEditionDTO in Data, with IsBlocking set to
 * true. It derives from AbstractMessage rather than ValidateRequest, and the constructor makes
 * Data a new non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateMultipleUserProfileEditionRequest: AbstractMessage
    {
        public ValidateMultipleUserProfileEditionRequest()
        {
            Data = new MultipleUserProfileEditionDTO();
        }

        public MultipleUserProfileEditionDTO Data { get; set; }
    }
}
