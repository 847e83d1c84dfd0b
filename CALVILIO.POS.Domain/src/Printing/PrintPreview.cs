/*
 * Base for print previews: each subclass reports its template type, and As<T> casts to a concrete
 * preview, throwing when the type does not match.
 */
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;


namespace CALVILIO.POS.Domain.Printing
{
	public abstract class PrintPreview
	{
		public abstract PrintTemplateType TemplateType { get; }

		public T As<T> () where T : PrintPreview
		{
			return (T) this;
		}
	}
}
