/*
 * A kitchen command that either runs against a kitchen printing service or returns previews of
 * what it would print.
 */
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Services;
namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public interface IKitchenCommand
    {
        void Execute(IKitchenPrintingService service);
        PrintPreview[] GetPreviews(IKitchenPrintingService service);
    }
}
