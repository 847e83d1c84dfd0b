/*
 * Sits between the screen expression and a NotifyIcon event: it holds the icon and the parent
 * expression, and each read of DoubleClick builds a fresh expression whose Do attaches the
 * handler.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
	public class NotifyIconConfigurationExpression
	{
		private readonly NotifyIcon notifyIcon;
		private readonly ScreenConfigurationExpression parentExpression;

		public NotifyIconConfigurationExpression(NotifyIcon notifyIcon, ScreenConfigurationExpression parentExpression)
		{
			this.notifyIcon = notifyIcon;
			this.parentExpression = parentExpression;
		}

		public NotifyIconDoubleClickConfigurationExpression DoubleClick
		{
			get { return new NotifyIconDoubleClickConfigurationExpression(notifyIcon, parentExpression); }
		}
	}
}
