using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Events;

namespace CALVILIO.POS.Domain.Restaurant
{
	/// <summary>
    /// Serie de documentos de un tipo de documento.
    /// </summary>
    public class Serie : Entity<Serie>
    {
        private string name;
        private DocumentType documentType;
        private int lastNumber;
		private bool isForTraining;

        protected Serie() { }

        internal Serie(DocumentType documentType, string name, int lastNumber)
        {
            // Goes through the LastNumber setter, so any value other than 0 raises
            // SerieLastNumberExternallyUpdatedEvent during construction.
            Name = name;
            DocumentType = documentType;
            LastNumber = lastNumber; // En una serie recién creada el 1 es el primer número
            isForTraining = false;
        }

        public Serie(DocumentType documentType, string name)
        {
            // Written to the field, bypassing the setter, so no update event is raised.
            lastNumber = 0; // para obligar a que el primer documento de la serie sea el número 1
            Name = name;
            DocumentType = documentType;
            isForTraining = false;
        }

        public virtual DocumentType DocumentType
        {
            get { return documentType; }
            set { documentType = value; }
        }

		public virtual bool IsForTraining
		{
			get { return isForTraining; }
			set { isForTraining = value; }
		}
        /// <summary>
        /// Último número de documento dentro de la serie.
        /// </summary>
        public virtual int LastNumber
        {
            get { return lastNumber; }
            set
            {
                // Assigning the current value raises nothing; any change raises the event carrying
                // the previous value.
                if (lastNumber == value)
                {
                    return;
                }

                var previous = lastNumber;
                lastNumber = value;
                DomainEvents.Raise(new SerieLastNumberExternallyUpdatedEvent(this, previous));
            }
        }

        /// <summary>
        /// Nombre de la serie.
        /// </summary>
        public virtual string Name
        {
            get { return name; }
            set
            {
                Check.Require(!string.IsNullOrEmpty(value), "El valor no puede ser nulo o vacío");
                name = value;
            }
        }

        /// <summary>
        /// Siguiente número de serie.
        /// </summary>
        /// <returns></returns>
        public virtual SerialNumber GenerateSerialNumber()
        {
            // Raised before the increment, so handlers see the number issued last.
            DomainEvents.Raise(new BeforeGenerateSerialNumberEvent(this));
            // Pre-increment: a last number of 0 issues 1 and stores 1. The field is incremented
            // directly, so no update event is raised.
            return new SerialNumber(Name, ++lastNumber);
        }
        public override string ToString()
        {
            return string.Format("Serie/{0}: {1} ({2})", Id, Name, DocumentType);
        }
    }
}
