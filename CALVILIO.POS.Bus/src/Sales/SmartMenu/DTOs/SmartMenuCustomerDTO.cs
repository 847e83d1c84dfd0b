/*
 * Name, email and phone of the customer placing a smart menu order; each starts as an empty string
 * rather than null.
 */
namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuCustomerDTO
{
    public SmartMenuCustomerDTO()
    {
        Name = "";
        Email = "";
        Phone = "";
    }
    
    public string Name { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
}
