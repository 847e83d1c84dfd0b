/*
 * Reports whether a publish is running, along with any error text, which starts empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SmartMenuPublishStatusDTO
{
    public SmartMenuPublishStatusDTO()
    {
        IsPublishing = false;
        Error = string.Empty;

    }



    public bool IsPublishing { get; set; }

    public string Error { get; set; }
}
