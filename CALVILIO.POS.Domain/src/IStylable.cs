/*
 * Gives an element a name that can be changed and a style that can only be read.
 */
namespace CALVILIO.POS.Domain
{
    public interface IStylable
    {
        string Name { get; set;}
        Style Style { get; }
    }
}
