/*
 * Sits between the screen expression and a CheckBox event: it keeps the box and the parent
 * expression, and each read of CheckedChanged builds a fresh expression whose Do attaches the
 * handler.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class CheckBoxConfigurationExpression
	{
		private readonly CheckBox checkBox;
		private readonly ScreenConfigurationExpression parentExpression;

		public CheckBoxConfigurationExpression(CheckBox checkBox, ScreenConfigurationExpression parentExpression)
		{
			this.checkBox = checkBox;
			this.parentExpression = parentExpression;
		}

		public CheckBoxCheckedChangedConfigurationExpression CheckedChanged
		{
			get { return new CheckBoxCheckedChangedConfigurationExpression(checkBox, parentExpression); }
		}
	}
}
