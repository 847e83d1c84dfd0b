/*
 * Command behind a custom action button: the command text, a permission flag, the action type, an
 * optional argument id, and flags for advanced direct payment and for showing a URL in an embedded
 * viewer. Every flag starts false, ArgumentId starts null and the action type starts as External.
 */
using CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CustomActionButtonCommandDTO
    {
        public CustomActionButtonCommandDTO()
        {
            CommandValue = string.Empty;
            HasPermission = false;
            ActionType = CustomActionType.External;
            ArgumentId = null;
            IsAdvancedDirectPayment = false;
            ShowUrlInEmbeddedViewer = false;
        }

        public string CommandValue { get; set; }
        public bool HasPermission { get; set; }
        public CustomActionType ActionType { get; set; }
        public int? ArgumentId { get; set; }
        public bool IsAdvancedDirectPayment { get; set; }
        public bool ShowUrlInEmbeddedViewer { get; set; }
    }
}
