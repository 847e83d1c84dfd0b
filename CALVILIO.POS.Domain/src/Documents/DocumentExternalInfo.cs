/*
 * Holds two read-only strings attached to a document, additional data and print data, as an
 * entity. The shared Null instance carries empty strings and serves when a document has no such
 * data.
 */
using CALVILIO.POS.Common;


namespace CALVILIO.POS.Domain.Documents;

public class DocumentExternalInfo : Entity<DocumentExternalInfo>
{
    public static readonly DocumentExternalInfo Null = new();

    private readonly string additionalData;
    private readonly string printData;

    public DocumentExternalInfo()
    {
        additionalData = string.Empty;
        printData = string.Empty;
    }

    public DocumentExternalInfo(string additionalData, string printData)
    {
        this.additionalData = additionalData;
        this.printData = printData;
    }

    public string AdditionalData => additionalData;

    public string PrintData => printData;


    public override string ToString()
    {
        // Shows only the additional data, not the print data.
        return $"Información Externa/{Id}: {additionalData}";
    }
}
