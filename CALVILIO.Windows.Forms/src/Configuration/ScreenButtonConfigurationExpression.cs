/*
 * Sets a button's Image and returns the screen expression at once, so this step takes exactly one
 * setting before the chain goes back to screen level.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class ScreenButtonConfigurationExpression
	{
		private readonly Button button;
		private readonly ScreenConfigurationExpression parentExpression;

		public ScreenButtonConfigurationExpression(Button button, ScreenConfigurationExpression parentExpression)
		{
			this.button = button;
			this.parentExpression = parentExpression;
		}

		public ScreenConfigurationExpression HasImage(Image image)
		{
			button.Image = image;
			return parentExpression;
		}
	}
}
