/*
 * Starts FamilyData builders: one overload sets a color and keeps the default empty image, the
 * other sets an image and keeps the default back color.
 */
using System.Drawing;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
	public class DataBuilder
	{
		#region Constructors - Protected
		protected DataBuilder()
		{
		}
		#endregion

		#region Constructors - Public
		public static FamilyData Family(string name, Color color)
		{
			return new FamilyData {Name = name, Color = color};
		}

		public static FamilyData Family(string name, string image)
		{
			return new FamilyData {Name = name, Image = image};
		}
		#endregion
	}
}
