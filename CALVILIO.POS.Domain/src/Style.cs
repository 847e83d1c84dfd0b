/*
 * A display style made of a text, a background colour and an image id, with value equality: two
 * styles count as equal when all three parts match, and the hash code is built from the same three
 * parts.
 */
using System;
using System.Drawing;
using CALVILIO.Common.DBC;


namespace CALVILIO.POS.Domain
{
	public class Style : IEquatable<Style>
	{
		public static readonly Color DefaultBackColor = Color.FromArgb(186, 205, 226);

		private Color backColor;
		private Guid imageId;
		private string text;

		public Style() : this(string.Empty, DefaultBackColor, Guid.Empty)
		{
		}

		public Style(string text) : this(text, DefaultBackColor, Guid.Empty)
		{
		}

		public Style(string text, Color backColor, Guid imageId)
		{
			Check.Require(text != null, "El texto no puede ser nulo");
			this.text = text;
			this.backColor = backColor;
			this.imageId = imageId;
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public Guid ImageId
		{
			get { return imageId; }
			set { imageId = value; }
		}

		public bool Equals(Style style)
		{
			if (style == null) return false;
			if (!Equals(text, style.text)) return false;
			if (!Equals(backColor, style.backColor)) return false;
			if (!Equals(imageId, style.imageId)) return false;

			return true;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj)) return true;

			// The as-cast turns any non-Style argument into null, and the typed Equals returns
			// false for null.
			return Equals(obj as Style);
		}

		public override int GetHashCode()
		{
			// Mixes the three field hashes with multiplier 29, using the same fields Equals
			// compares, so equal styles hash alike.
			int result = text.GetHashCode();
			result = 29*result + backColor.GetHashCode();
			result = 29*result + imageId.GetHashCode();
			return result;
		}
	}
}
