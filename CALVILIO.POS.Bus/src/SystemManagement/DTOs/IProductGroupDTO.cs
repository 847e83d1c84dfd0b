/*
 * Contract for a product group with a settable integer id and a nullable name.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public interface IProductGroupDTO
{
    int Id { get; set; }
    string? Name { get; set; }
}
