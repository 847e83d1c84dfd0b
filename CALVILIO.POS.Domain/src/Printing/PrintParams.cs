/*
 * Pairs a printer name with an ESC/POS template and gives the pair value equality based on both.
 */
using System;

using CALVILIO.POS.Domain.Printing.EscPos;


namespace CALVILIO.POS.Domain.Printing
{
	using CALVILIO.Common.DBC;

	public class PrintParams : IEquatable<PrintParams>
	{
		string printerName;
		EscPosTemplate template;

		/// <summary>
		/// Defaults to an empty printer name and a new template, so the constructor's null checks
		/// pass.
		/// </summary>
		public PrintParams ()
			: this (string.Empty, new EscPosTemplate ())
		{
		}

		public PrintParams (string printerName, EscPosTemplate template)
		{
			Check.Require (printerName != null, "printerName debe ser != null");
			Check.Require (template != null, "La plantilla no puede ser nula");

			this.printerName = printerName;
			this.template = template;
		}

		public virtual string PrinterName
		{
			get { return printerName; }
			// Unlike the constructor, the setters do not check for null.
			set { printerName = value; }
		}

		public virtual EscPosTemplate Template
		{
			get { return template; }
			set { template = value; }
		}

		#region IEquatable<PrintParameters> Members

		public bool Equals (PrintParams printParams)
		{
			if (ReferenceEquals (null, printParams))
				return false;
			// The static object.Equals also handles a null field on either side.
			return Equals (printerName, printParams.printerName) && Equals (template, printParams.template);
		}

		#endregion

		public override bool Equals (object obj)
		{
			if (ReferenceEquals (this, obj))
				return true;
			return Equals (obj as PrintParams);
		}

		public override int GetHashCode ()
		{
			unchecked {
				// Combines both hashes, so two equal instances give equal hashes.
				return (printerName.GetHashCode () + 29 * template.GetHashCode ());
			}
		}
	}
}
