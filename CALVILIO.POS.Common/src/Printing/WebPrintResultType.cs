/*
 * Three web print result kinds; EscPos is zero and is the default.
 */
namespace CALVILIO.POS.Common.Printing
{
    public enum WebPrintResultType
    {
        EscPos = 0,
        Rdl = 1,
        Label = 2
    }
}
