using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{    
    #region EditSizesRequest

    /// <summary>
    /// Represents a request to edit sizes
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class EditSizesRequest : AbstractMessage
    {
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSizesRequest() { }

    }
    #endregion

    #region EditSizesResponse

    /// <summary>
    /// Represents the services' response of a request to edit sizes
    /// </summary>
    [TypeScriptMessage]
    public class EditSizesResponse : AbstractMessage
    {
        /// <summary>
        /// Gets or sets the sizes to edit
        /// </summary>
        public SizesForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public EditSizesResponse()
        {
            // Starts with an empty DTO so Data is never null; the request carries no id, so all
            // sizes are edited as one set.
            this.Data = new SizesForEditionDTO();
        }

    }
    #endregion
    
    #region SaveSizesRequest

    /// <summary>
    /// Represents a request to save the sizes
    /// </summary>
    [TypeScriptMessage]
    public class SaveSizesRequest : AbstractMessage
    {
        /// <summary>
        /// Gets or sets the sizes save
        /// </summary>
        public SizesForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public SaveSizesRequest()
        {
            // Starts with an empty DTO; the caller replaces it with the full set of sizes to save.
            this.Data = new SizesForEditionDTO();            
        }        
    }
    #endregion

    #region SaveSizesResponse

    /// <summary>
    /// Represents the services' response of a request to save the sizes
    /// </summary>    
    [TypeScriptMessage]
    public class SaveSizesResponse : AbstractMessage
    {
        /// <summary>
        ///Initializes a new instance of the class
        /// </summary>
        public SaveSizesResponse() { }        
    }
    #endregion
    
    #region CanDeleteSizeRequest

    /// <summary>
    /// Represents a request to determine if a specific size can be deleted
    /// </summary>
    [TypeScriptMessage]
    public class CanDeleteSizeRequest : AbstractMessage
    {
        /// <summary>
        /// Gets or sets the size to delete
        /// </summary>
        public SizeForEditionDTO Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CanDeleteSizeRequest() 
        {
            // Starts with an empty DTO; the caller replaces it with the size being checked.
            this.Data = new SizeForEditionDTO();
        }
    }
    #endregion

    #region CanDeleteSizeResponse

    /// <summary>
    /// Represents the services' response of a request to validate if the a specific size can be deleted
    /// </summary>
    [TypeScriptMessage]
    public class CanDeleteSizeResponse : AbstractMessage
    {
        /// <summary>
        /// Gets or Sets if the specific size can be deleted
        /// </summary>
        public bool CanDelete { get; set; }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CanDeleteSizeResponse()
        {
            // Defaults to false, so a response the service never fills reads as "cannot delete".
            this.CanDelete = false;
        }
    }
    #endregion
}
