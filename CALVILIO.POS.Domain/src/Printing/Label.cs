/*
 * Holds a printer label with an id, a name and raw label content, and works out whether the
 * content is ZPL or EPL from its first non-blank character.
 */
using CALVILIO.POS.Common.Printing;


namespace CALVILIO.POS.Domain.Printing
{
	public class Label
	{
		/// <summary>
		/// Default content for a new label; it does not start with a caret, so it counts as EPL.
		/// </summary>
		public const string EMPTY_EPL_CONTENT = "\r\nN\r\nq804\r\nQ280,26\r\nP1,1\r\n";

		public Label ()
		{
			Id = 0;
			Name = "";
			LabelContent = EMPTY_EPL_CONTENT;
		}

		public virtual int Id { get; protected internal set; }

		public virtual string Name { get; set; }

		public virtual string LabelContent { get; set; }
	
		public virtual LabelFormat Format
		{
			// Leading whitespace is trimmed first, so "  ^XA" gives Zpl and empty content gives
			// Epl; null content throws.
			get { return LabelContent.Trim ().StartsWith ("^") ? LabelFormat.Zpl : LabelFormat.Epl; }
		}

		protected virtual bool Equals (Label obj)
		{
			if (obj == null) return false;

			// If either label has a positive id, only the ids are compared, so a saved label with
			// id 5 never equals an unsaved one with id 0. If both ids are 0 or less, the names
			// decide.
			if (Id > 0 || obj.Id > 0) {
				return Id == obj.Id;
			}

			return Equals (Name, obj.Name);
		}

		public override bool Equals (object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals (this, obj)) return true;
			var label = obj as Label;
			return label != null && Equals (label);
		}

		public override int GetHashCode ()
		{
			unchecked {
				// Mixes the id and the name, so labels that are equal under the name rule (both
				// ids 0, same name) get the same hash.
				return (Id * 397) ^ (Name != null ? Name.GetHashCode () : 0);
			}
		}

		public static LabelFormat GetFormat (string labelContent)
		{
			return labelContent.Trim ().StartsWith ("^") ? LabelFormat.Zpl : LabelFormat.Epl;
		}
	}
}
