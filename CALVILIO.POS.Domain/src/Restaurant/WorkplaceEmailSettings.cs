/*
 * Per-workplace email settings that hold footer text tied to a required workplace.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;


namespace CALVILIO.POS.Domain.Restaurant
{
	public class WorkplaceEmailSettings : Entity<WorkplaceEmailSettings>
	{
		/// <summary>
		/// The public constructor chains to this one, so Footer starts as an empty string rather
		/// than null.
		/// </summary>
		WorkplaceEmailSettings ()
		{
			Footer = string.Empty;
		}

		public WorkplaceEmailSettings (Workplace workplace)
			: this ()
		{
			Check.Require (workplace != null, "El local no puede ser nulo");

			Workplace = workplace;
		}

		public virtual string Footer { get; set; }

		public virtual Workplace Workplace { get; private set; }

		public override string ToString ()
		{
			// The text includes the entity Id.
			return string.Format ("Configuración de Emailing de Local/{0}", Id);
		}
	}

}
