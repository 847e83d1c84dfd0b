/*
 * Chooses which event of a general Control to configure: each property or method builds a new
 * expression carrying the control and the screen expression. KeyDown and KeyPress also carry the
 * key to match. TextChanged, KeyDown and KeyPress are virtual, so a subclass can return a
 * different expression for them.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class ScreenControlConfigurationExpression
	{
		private readonly Control control;
		private readonly ScreenConfigurationExpression parentExpression;

		public ScreenControlConfigurationExpression(Control control, ScreenConfigurationExpression parentExpression)
		{
			this.control = control;
			this.parentExpression = parentExpression;
		}

		public ScreenControlClickExpression Click
		{
			get { return new ScreenControlClickExpression(control, parentExpression); }
		}

		public virtual ScreenControlTextChangedExpression TextChanged
		{
			get { return new ScreenControlTextChangedExpression(control, parentExpression); }
		}

		public ScreenControlGotFocusExpression GotFocus
		{
			get { return new ScreenControlGotFocusExpression(control, parentExpression); }
		}

		public ScreenControlLostFocusExpression LostFocus
		{
			get { return new ScreenControlLostFocusExpression(control, parentExpression); }
		}

		public virtual ScreenControlKeyDownExpression KeyDown(Keys key)
		{
			return new ScreenControlKeyDownExpression(control, key, parentExpression);
		}

		public virtual ScreenControlKeyPressExpression KeyPress(char key)
		{
			return new ScreenControlKeyPressExpression(control, key, parentExpression);
		}
	}
}
