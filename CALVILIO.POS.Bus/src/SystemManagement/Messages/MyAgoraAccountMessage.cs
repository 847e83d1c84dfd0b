/*
 * Declares the account messages: a list query answered with MyAgoraAccountInListDTO summaries,
 * plus create, save, delete, edit and validate pairs built around MyAgoraAccountForEditionDTO.
 * Delete and edit requests carry an Id, while save and validate requests send a full edition DTO
 * in Data. Create and edit responses return an edition DTO in Data, and the validate response
 * returns a NotificationDTO. The save response carries its own error flag and text, which the
 * other save responses in this group do not declare. Constructors preset these properties so a new
 * message holds no null among them.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// The list, save, delete and validate account requests are marked IsBlocking; the create and
    /// edit requests are not.
    /// </summary>
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllMyAgoraAccountsRequest : GetAllRequest<MyAgoraAccountInListDTO>
    {
    }

    [TypeScriptMessageAttribute]
    public class GetAllMyAgoraAccountsResponse : GetAllResponse<MyAgoraAccountInListDTO>
    {
        public GetAllMyAgoraAccountsResponse()
        {
            // An empty array rather than null, so All is enumerable on a new response even when no
            // accounts are added.
            All = new MyAgoraAccountInListDTO[0];
        }

        public override MyAgoraAccountInListDTO[] All { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class CreateMyAgoraAccountRequest : CreateRequest<MyAgoraAccountForEditionDTO>
    {
        public CreateMyAgoraAccountRequest()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class CreateMyAgoraAccountResponse : CreateResponse<MyAgoraAccountForEditionDTO>
    {
        public CreateMyAgoraAccountResponse()
        {
            Data = new MyAgoraAccountForEditionDTO();
        }

        public override MyAgoraAccountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveMyAgoraAccountRequest : SaveRequest<MyAgoraAccountForEditionDTO>
    {
        public SaveMyAgoraAccountRequest()
        {
            Data = new MyAgoraAccountForEditionDTO();
        }

        public override MyAgoraAccountForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// Adds HasError and Error beyond the inherited members; they start as false and an empty
    /// string, so a new response never holds null error text and reports no error until a handler
    /// sets the flag.
    /// </summary>
    [TypeScriptMessageAttribute]
    public class SaveMyAgoraAccountResponse : SaveResponse<MyAgoraAccountForEditionDTO>
    {
        public SaveMyAgoraAccountResponse()
        {
            HasError = false;
            Error = string.Empty;
        }

        public bool HasError { get; set; }

        public string Error { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class DeleteMyAgoraAccountRequest : DeleteRequest<MyAgoraAccountInListDTO>
    {
        public DeleteMyAgoraAccountRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DeleteMyAgoraAccountResponse : DeleteResponse<MyAgoraAccountInListDTO>
    {
        public DeleteMyAgoraAccountResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class EditMyAgoraAccountRequest : EditRequest<MyAgoraAccountForEditionDTO>
    {
        public EditMyAgoraAccountRequest()
        {
            Id = 0;
        }

        /// <summary>
        /// Overrides the base Id with an auto-property; the constructor's 0 equals int's default.
        /// </summary>
        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class EditMyAgoraAccountResponse : EditResponse<MyAgoraAccountForEditionDTO>
    {
        public EditMyAgoraAccountResponse()
        {
            Data = new MyAgoraAccountForEditionDTO();
        }

        public override MyAgoraAccountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateMyAgoraAccountRequest : ValidateRequest<MyAgoraAccountForEditionDTO>
    {
        public ValidateMyAgoraAccountRequest()
        {
            Data = new MyAgoraAccountForEditionDTO();
        }

        public override MyAgoraAccountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class ValidateMyAgoraAccountResponse : ValidateResponse<MyAgoraAccountForEditionDTO>
    {
        public ValidateMyAgoraAccountResponse()
        {
            // Validation output goes in Notification, preset to an empty NotificationDTO.
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
