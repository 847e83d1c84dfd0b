namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Reporting.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get occupancy widget response
    /// </summary>
    [TypeScriptMessage]
    public class GetOccupancyWidgetResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetOccupancyWidgetResponse()
        {
            // Occupancy starts as an empty DTO, so the widget always has an object to bind to.
            Occupancy = new OccupancyWidgetDTO();
        }

        /// <summary>
        /// Gets and sets the occupancy
        /// </summary>
        public OccupancyWidgetDTO Occupancy { get; set; }
    }
}
