namespace CALVILIO.POS.Server.IntegrationServices
{
    /// <summary>
    /// Writes into a document the models built from the given parameters.
    /// </summary>
    public interface IModelExporter<in TDocument, in TParams>
    {
        void ExportTo(TDocument document, TParams @params);
    }
}
