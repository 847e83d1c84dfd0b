using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    #region GetAllSmartMenuOrderSettingsRequest

    /// <summary>
    /// Represents a request send from a client to the service in order get all the DTO's objects
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllSmartMenuOrderSettingsRequest : GetAllRequest<SmartMenuOrderSettingsInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllSmartMenuOrderSettingsRequest() { }
    }
    #endregion

    #region GetAllSmartMenuOrderSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to get all the DTO's objects 
    /// </summary>
    [TypeScriptMessage]
    public class GetAllSmartMenuOrderSettingsResponse : GetAllResponse<SmartMenuOrderSettingsInListDTO>
    {
        /// <summary>
        ///  Gets or sets a list of DTO's
        /// </summary>
        public override SmartMenuOrderSettingsInListDTO[] All { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public GetAllSmartMenuOrderSettingsResponse()
        {
            // Starts as an empty array so a response with no settings still serializes as a list.
            this.All = new SmartMenuOrderSettingsInListDTO[] { };
        }
    }
    #endregion

    #region CreateSmartMenuOrderSettingsRequest

    /// <summary>
    /// Represents a request to create the DTO for edition
    /// </summary>
    [TypeScriptMessage]
    public class CreateSmartMenuOrderSettingsRequest : CreateRequest<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateSmartMenuOrderSettingsRequest() { }
    }
    #endregion

    #region CreateSmartMenuOrderSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to create a new DTO 
    /// </summary>
    [TypeScriptMessage]
    public class CreateSmartMenuOrderSettingsResponse : CreateResponse<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO for edition
        /// </summary>
        public override SmartMenuOrderSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CreateSmartMenuOrderSettingsResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SmartMenuOrderSettingsForEditionDTO();
        }
    }
    #endregion

    #region SaveSmartMenuOrderSettingsRequest

    /// <summary>
    /// Represents a request to save the DTO
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class SaveSmartMenuOrderSettingsRequest : SaveRequest<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO save
        /// </summary>
        public override SmartMenuOrderSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SaveSmartMenuOrderSettingsRequest()
        {
            // Starts with an empty DTO; the caller replaces it with the settings to save.
            this.Data = new SmartMenuOrderSettingsForEditionDTO();            
        }        
    }
    #endregion

    #region SaveSmartMenuOrderSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to save the DTO
    /// </summary>    
    [TypeScriptMessage]
    public class SaveSmartMenuOrderSettingsResponse : SaveResponse<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        ///Initializes a new instance of the class
        /// </summary>
        public SaveSmartMenuOrderSettingsResponse() { }
    }
    #endregion

    #region DuplicateSmartMenuOrderSettingsRequest

    /// <summary>
    /// Represents a request to duplicate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateSmartMenuOrderSettingsRequest : DuplicateRequest<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id for the new DTO
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateSmartMenuOrderSettingsRequest() 
        {
            // Zero is the default id; the caller must set the id of the settings to copy.
            this.Id = 0;
        }
    }
    #endregion

    #region DuplicateSmartMenuOrderSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to duplicate the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DuplicateSmartMenuOrderSettingsResponse : DuplicateResponse<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the new duplicated DTO 
        /// </summary>
        public override SmartMenuOrderSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DuplicateSmartMenuOrderSettingsResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SmartMenuOrderSettingsForEditionDTO();
        }
    }
    #endregion

    #region DeleteSmartMenuOrderSettingsRequest

    /// <summary>
    /// Represents a request to delete the DTO
    /// </summary>    
    [TypeScriptMessage(IsBlocking = true)]
    public class DeleteSmartMenuOrderSettingsRequest : DeleteRequest<SmartMenuOrderSettingsInListDTO>
    {
        /// <summary>
        /// Gets or sets the id of the DTO to delete
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteSmartMenuOrderSettingsRequest() 
        {
            // Zero is the default id; the caller must set the id of the settings to delete.
            this.Id = 0;
        }
    }
    #endregion

    #region DeleteSmartMenuOrderSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to delete the DTO
    /// </summary>
    [TypeScriptMessage]
    public class DeleteSmartMenuOrderSettingsResponse : DeleteResponse<SmartMenuOrderSettingsInListDTO>
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public DeleteSmartMenuOrderSettingsResponse() { }
    }
    #endregion

    #region  EditSmartMenuOrderSettingsRequest

    /// <summary>
    /// Represents a request to edit the DTO
    /// </summary>
    [TypeScriptMessage]
    public class EditSmartMenuOrderSettingsRequest : EditRequest<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the id of the DTO to edit
        /// </summary>
        public override int Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSmartMenuOrderSettingsRequest() 
        {
            // Zero is the default id; the caller must set the id of the settings to load.
            this.Id = 0;
        }
    }
    #endregion

    #region  EditSmartMenuOrderSettingsResponse

    /// <summary>
    /// Represents the services' response of a request to edit the DTO
    /// </summary>
    [TypeScriptMessage]
    public class EditSmartMenuOrderSettingsResponse : EditResponse<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO to edit
        /// </summary>
        public override SmartMenuOrderSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSmartMenuOrderSettingsResponse()
        {
            // Starts with an empty DTO so Data is never null.
            this.Data = new SmartMenuOrderSettingsForEditionDTO();
        }
    }
    #endregion

    #region ValidateSmartMenuOrderSettingsRequest

    /// <summary>
    /// Represents a request to validate the DTO 
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateSmartMenuOrderSettingsRequest : ValidateRequest<SmartMenuOrderSettingsForEditionDTO>
    {
        /// <summary>
        /// Gets or sets the DTO to validate
        /// </summary>
        public override SmartMenuOrderSettingsForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public ValidateSmartMenuOrderSettingsRequest() 
        {
            // Starts with an empty DTO; the caller replaces it with the settings to validate.
            this.Data = new SmartMenuOrderSettingsForEditionDTO();
        }
    }
    #endregion
}
