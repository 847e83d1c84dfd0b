/*
 * Attaches a parameterless action to a CheckBox's CheckedChanged event and returns the screen
 * expression, so the fluent chain can go on with other controls.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration
{
    public class CheckBoxCheckedChangedConfigurationExpression
    {
        private readonly CheckBox checkBox;
        private readonly ScreenConfigurationExpression parentExpression;

        public CheckBoxCheckedChangedConfigurationExpression(CheckBox checkBox, ScreenConfigurationExpression parentExpression)
        {
            this.checkBox = checkBox;
            this.parentExpression = parentExpression;
        }

        public ScreenConfigurationExpression Do(Action action)
        {
            // The wrapper drops the sender and event arguments, and each Do call adds another
            // handler.
            checkBox.CheckedChanged += delegate { action(); };
            return parentExpression;
        }
    }
}
