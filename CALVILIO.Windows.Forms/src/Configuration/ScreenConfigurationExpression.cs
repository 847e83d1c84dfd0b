/*
 * Root of screen-level configuration: it holds no state, and each On or The call wraps the
 * component together with a reference back to this object, so later steps can return here. On
 * leads to event wiring and The leads to settings. Overloads go by static type: a CheckBox reaches
 * On(CheckBox), which offers only CheckedChanged, while a Form typed as Control reaches
 * On(Control).
 */
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class ScreenConfigurationExpression
	{
		public ScreenConfigurationExpression And
		{
			get { return this; }
		}

		public ScreenFormEventExpression On(Form form)
		{
			return new ScreenFormEventExpression(form, this);
		}

		public ScreenControlConfigurationExpression On(Control control)
		{
			return new ScreenControlConfigurationExpression(control, this);
		}

		public TimerConfigurationExpression On(Timer timer)
		{
			return new TimerConfigurationExpression(timer, this);
		}

		public ScreenFormConfigurationExpression The(Form form)
		{
			return new ScreenFormConfigurationExpression(form, this);
		}

		public CheckBoxConfigurationExpression On(CheckBox control)
		{
			return new CheckBoxConfigurationExpression(control, this);
		}

		public ScreenToolStripItemEventExpression On(ToolStripItem toolStripItem)
		{
			return new ScreenToolStripItemEventExpression(toolStripItem, this);
		}

		public ScreenToolStripItemConfigurationExpression The(ToolStripItem toolStripItem)
		{
			return new ScreenToolStripItemConfigurationExpression(toolStripItem, this);
		}

		public ScreenButtonConfigurationExpression The(Button button)
		{
			return new ScreenButtonConfigurationExpression(button, this);
		}

		public NotifyIconConfigurationExpression On(NotifyIcon notifyIcon)
		{
			return new NotifyIconConfigurationExpression(notifyIcon, this);
		}
	}
}
