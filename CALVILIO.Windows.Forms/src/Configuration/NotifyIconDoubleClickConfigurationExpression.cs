/*
 * Attaches a parameterless action to a NotifyIcon's DoubleClick event, dropping sender and
 * arguments, and returns the screen expression so configuration can go on; each call adds another
 * handler.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class NotifyIconDoubleClickConfigurationExpression
	{
		private readonly NotifyIcon notifyIcon;
		private readonly ScreenConfigurationExpression parentExpression;

		public NotifyIconDoubleClickConfigurationExpression(NotifyIcon notifyIcon, ScreenConfigurationExpression parentExpression)
		{
			this.notifyIcon = notifyIcon;
			this.parentExpression = parentExpression;
		}

		public ScreenConfigurationExpression Do(System.Action action)
		{
			notifyIcon.DoubleClick += delegate { action(); };
			return parentExpression;
		}
	}
}
