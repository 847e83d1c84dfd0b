/*
 * Kinds of template element; without explicit values, Image is 0 and Text is 1.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public enum TemplateElementType
{
    Image,
    Text
}
