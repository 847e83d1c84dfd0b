/*
 * Base for document exporters; GetSupplier loads a Supplier by id from the current session and
 * returns null when no such supplier exists.
 */
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public abstract class DocumentExporter<TDocument, TModel> : Exporter<TDocument, TModel>
    {
	    protected DocumentExporter(IModelWriter<TDocument> writer) : base(writer)
	    {
	    }
	    
		protected static Supplier GetSupplier(int id)
		{
			return UnitOfWork.CurrentSession.Get<Supplier>(id);
		}
    }
}
