/*
 * Declares the menu messages: a list query answered with MenuInListDTO summaries, plus create,
 * save, duplicate, delete, edit and validate pairs built around MenuForEditionDTO. The list
 * request adds two options beyond the inherited members, and requests that act on one existing
 * menu carry an Id. Save and validate requests send a full edition DTO in Data; create, duplicate
 * and edit responses return one in Data, and the validate response returns a NotificationDTO.
 * Constructors preset the arrays, DTOs and notifications declared here to empty instances so none
 * starts null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Unlike the other list requests in this group, this one carries MaxProducts and
    /// IncludePrices, preset to 0 and false, so a sender that sets neither sends both at their zero
    /// values.
    /// </summary>
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllMenusRequest : GetAllRequest<MenuInListDTO>
    {
        public GetAllMenusRequest()
        {
            MaxProducts = 0;
            IncludePrices = false;
        }

        public int MaxProducts { get; set; }

        public bool IncludePrices { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class GetAllMenusResponse : GetAllResponse<MenuInListDTO>
    {
        public GetAllMenusResponse()
        {
            // Starts as an empty array, so All is never null on a new response even if no menus
            // are added.
            All = new MenuInListDTO[0];
        }

        public override MenuInListDTO[] All { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class CreateMenuRequest : CreateRequest<MenuForEditionDTO>
    {
        public CreateMenuRequest()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class CreateMenuResponse : CreateResponse<MenuForEditionDTO>
    {
        public CreateMenuResponse()
        {
            Data = new MenuForEditionDTO();
        }

        public override MenuForEditionDTO Data { get; set; }
    }

    /// <summary>
    /// The save, delete, validate and list menu requests are marked IsBlocking; the create,
    /// duplicate and edit requests are not.
    /// </summary>
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveMenuRequest : SaveRequest<MenuForEditionDTO>
    {
        public SaveMenuRequest()
        {
            Data = new MenuForEditionDTO();
        }

        public override MenuForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class SaveMenuResponse : SaveResponse<MenuForEditionDTO>
    {
        public SaveMenuResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateMenuRequest : DuplicateRequest<MenuForEditionDTO>
    {
        public DuplicateMenuRequest()
        {
            Id = 0;
        }

        /// <summary>
        /// Overrides the base Id with an auto-property; the constructor's 0 is the same value int
        /// holds by default.
        /// </summary>
        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DuplicateMenuResponse : DuplicateResponse<MenuForEditionDTO>
    {
        public DuplicateMenuResponse()
        {
            Data = new MenuForEditionDTO();
        }

        public override MenuForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class DeleteMenuRequest : DeleteRequest<MenuInListDTO>
    {
        public DeleteMenuRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class DeleteMenuResponse : DeleteResponse<MenuInListDTO>
    {
        public DeleteMenuResponse()
        {
        }
    }

    [TypeScriptMessageAttribute]
    public class EditMenuRequest : EditRequest<MenuForEditionDTO>
    {
        public EditMenuRequest()
        {
            Id = 0;
        }

        public override int Id { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class EditMenuResponse : EditResponse<MenuForEditionDTO>
    {
        public EditMenuResponse()
        {
            Data = new MenuForEditionDTO();
        }

        public override MenuForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateMenuRequest : ValidateRequest<MenuForEditionDTO>
    {
        public ValidateMenuRequest()
        {
            Data = new MenuForEditionDTO();
        }

        public override MenuForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class ValidateMenuResponse : ValidateResponse<MenuForEditionDTO>
    {
        public ValidateMenuResponse()
        {
            // The validation outcome is returned in Notification, which starts as an empty
            // NotificationDTO.
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
