/*
 * Holds one error message string and nothing else.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class ErrorSMDTO
    {
        public string ErrorMessage { get; set; }
    }
}
