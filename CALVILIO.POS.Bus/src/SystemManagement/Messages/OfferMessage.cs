/*
 * Declares the offer messages: a list query answered with OfferInListDTO summaries, plus create,
 * save, duplicate, delete, edit and validate pairs built around OfferForEditionDTO. Requests that
 * act on one existing offer carry an Id, and save and validate requests send a full edition DTO in
 * Data. Create, duplicate and edit responses return an edition DTO in Data, and the validate
 * response returns a NotificationDTO. Constructors preset the properties declared here to empty
 * values so none starts null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllOffersRequest : GetAllRequest<OfferInListDTO>
    {
    }

    [TypeScriptMessageAttribute]
    public class GetAllOffersResponse : GetAllResponse<OfferInListDTO>
    {
        public GetAllOffersResponse()
        {
            // An empty array rather than null, so All is enumerable on a new response with no
            // offers.
            All = new OfferInListDTO[0];
        }

        public override OfferInListDTO[] All { get; set; }
    }

    /// <summary>
    /// Unlike the create requests for maps, menus, accounts, discounts and payment methods, this
    /// one is marked IsBlocking, alongside the offer list, save, delete and validate requests.
    /// </summary>
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class CreateOfferRequest : CreateRequest<OfferForEditionDTO>
    {
        public CreateOfferRequest()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class CreateOfferResponse : CreateResponse<OfferForEditionDTO>
    {
        public CreateOfferResponse()
        {
            Data = new OfferForEditionDTO();
        }

        public override OfferForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveOfferRequest : SaveRequest<OfferForEditionDTO>
    {
        public SaveOfferRequest()
        {
            // Data starts as an empty OfferForEditionDTO, so the request is never sent with a null
            // payload unless a sender sets one.
            Data = new OfferForEditionDTO();
        }

        public override OfferForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class SaveOfferResponse : SaveResponse<OfferForEditionDTO>
    {
        public SaveOfferResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateOfferRequest : DuplicateRequest<OfferForEditionDTO>
    {
        public DuplicateOfferRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateOfferResponse : DuplicateResponse<OfferForEditionDTO>
    {
        public DuplicateOfferResponse()
        {
            Data = new OfferForEditionDTO();
        }

        public override OfferForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class DeleteOfferRequest : DeleteRequest<OfferInListDTO>
    {
        public DeleteOfferRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DeleteOfferResponse : DeleteResponse<OfferInListDTO>
    {
        public DeleteOfferResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class EditOfferRequest : EditRequest<OfferForEditionDTO>
    {
        public EditOfferRequest()
        {
            Id = 0;
        }

        /// <summary>
        /// Overrides the base Id with an auto-property; the constructor's 0 matches int's default.
        /// </summary>
        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class EditOfferResponse : EditResponse<OfferForEditionDTO>
    {
        public EditOfferResponse()
        {
            Data = new OfferForEditionDTO();
        }

        public override OfferForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateOfferRequest : ValidateRequest<OfferForEditionDTO>
    {
        public ValidateOfferRequest()
        {
            Data = new OfferForEditionDTO();
        }

        public override OfferForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class ValidateOfferResponse : ValidateResponse<OfferForEditionDTO>
    {
        public ValidateOfferResponse()
        {
            // Validation results come back in Notification, preset to an empty NotificationDTO.
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
