/*
 * Marks a document, identified by its type and serial number, that can carry external information,
 * with a flag telling whether that information is present.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Domain.Documents
{
    public interface IHaveExternalInfo
    {
        DocumentType DocumentType { get;}
        SerialNumber SerialNumber  { get; }
        bool HasExternalInfo { get; }
        void SetExternalInfo(DocumentExternalInfo externalInfo);
        DocumentExternalInfo ExternalInfo { get; }
    }
}
