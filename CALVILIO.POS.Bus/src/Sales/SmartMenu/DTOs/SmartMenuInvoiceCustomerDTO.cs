/*
 * Billing details of a customer for an invoice: name, email and phone, the fiscal identifier in
 * CIF, and a postal address with a country code. Every field starts as string.Empty, so an
 * untouched instance yields empty text rather than null.
 */
namespace CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

public class SmartMenuInvoiceCustomerDTO
{
    public SmartMenuInvoiceCustomerDTO()
    {
        Name = string.Empty;
        Email = string.Empty;
        Address = string.Empty;
        CIF = string.Empty;
        City = string.Empty;
        Region = string.Empty;
        ZipCode = string.Empty;
        Phone = string.Empty;
        CountryCode = string.Empty;
    }

    public string Name { get; set; }
    public string Email { get; set; }
    public string Address { get; set; }
    public string CIF { get; set; }
    public string City { get; set; }
    public string Region { get; set; }
    public string ZipCode { get; set; }
    public string Phone { get; set; }
    public string CountryCode { get; set; }
}
