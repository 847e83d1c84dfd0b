/*
 * Declares the named-discount messages: a list query answered with NamedDiscountInListDTO
 * summaries, plus create, save, duplicate, delete, edit and validate pairs built around
 * NamedDiscountForEditionDTO. Requests that act on one existing discount carry an Id, while save
 * and validate requests send a full edition DTO in Data. Create, duplicate and edit responses
 * return an edition DTO in Data, and the validate response returns a NotificationDTO. Constructors
 * preset the array, DTO and notification properties declared here to empty instances so a freshly
 * made message holds none of them as null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// The list, save, delete and validate discount requests are marked IsBlocking; the create,
    /// duplicate and edit requests are not.
    /// </summary>
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllNamedDiscountsRequest : GetAllRequest<NamedDiscountInListDTO>
    {
    }

    [TypeScriptMessageAttribute]
    public class GetAllNamedDiscountsResponse : GetAllResponse<NamedDiscountInListDTO>
    {
        public GetAllNamedDiscountsResponse()
        {
            // Starts as an empty array, so All is never null on a new response even when the list
            // is empty.
            All = new NamedDiscountInListDTO[0];
        }

        public override NamedDiscountInListDTO[] All { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class CreateNamedDiscountRequest : CreateRequest<NamedDiscountForEditionDTO>
    {
        public CreateNamedDiscountRequest()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class CreateNamedDiscountResponse : CreateResponse<NamedDiscountForEditionDTO>
    {
        public CreateNamedDiscountResponse()
        {
            Data = new NamedDiscountForEditionDTO();
        }

        public override NamedDiscountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveNamedDiscountRequest : SaveRequest<NamedDiscountForEditionDTO>
    {
        public SaveNamedDiscountRequest()
        {
            // The request is built with an empty NamedDiscountForEditionDTO so Data is non-null;
            // the sender fills or replaces it with the discount to store.
            Data = new NamedDiscountForEditionDTO();
        }

        public override NamedDiscountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class SaveNamedDiscountResponse : SaveResponse<NamedDiscountForEditionDTO>
    {
        public SaveNamedDiscountResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateNamedDiscountRequest : DuplicateRequest<NamedDiscountForEditionDTO>
    {
        public DuplicateNamedDiscountRequest()
        {
            Id = 0;
        }

        /// <summary>
        /// Overrides the base Id with an auto-property; the constructor's 0 is the value int would
        /// hold anyway.
        /// </summary>
        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateNamedDiscountResponse : DuplicateResponse<NamedDiscountForEditionDTO>
    {
        public DuplicateNamedDiscountResponse()
        {
            Data = new NamedDiscountForEditionDTO();
        }

        public override NamedDiscountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class DeleteNamedDiscountRequest : DeleteRequest<NamedDiscountInListDTO>
    {
        public DeleteNamedDiscountRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DeleteNamedDiscountResponse : DeleteResponse<NamedDiscountInListDTO>
    {
        public DeleteNamedDiscountResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class EditNamedDiscountRequest : EditRequest<NamedDiscountForEditionDTO>
    {
        public EditNamedDiscountRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class EditNamedDiscountResponse : EditResponse<NamedDiscountForEditionDTO>
    {
        public EditNamedDiscountResponse()
        {
            Data = new NamedDiscountForEditionDTO();
        }

        public override NamedDiscountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateNamedDiscountRequest : ValidateRequest<NamedDiscountForEditionDTO>
    {
        public ValidateNamedDiscountRequest()
        {
            Data = new NamedDiscountForEditionDTO();
        }

        public override NamedDiscountForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class ValidateNamedDiscountResponse : ValidateResponse<NamedDiscountForEditionDTO>
    {
        public ValidateNamedDiscountResponse()
        {
            // Validation output travels in Notification, which starts as an empty NotificationDTO
            // rather than null.
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
