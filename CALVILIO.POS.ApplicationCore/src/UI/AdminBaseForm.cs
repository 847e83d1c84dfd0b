using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Keyboard;

namespace CALVILIO.POS.ApplicationCore.UI
{
    /// <summary>
    /// Base of the administration dialogs. With ShowKeyboardButton set, a button at the bottom left
    /// corner opens the on-screen keyboard through the keyboard presenter, which the container
    /// hands to the view when it creates it.
    /// </summary>
    public class AdminBaseForm : Form
    {
        private readonly System.Windows.Forms.Button btnKeyboard;
        private bool showKeyboardButton;

        public AdminBaseForm()
        {
            btnKeyboard = new System.Windows.Forms.Button
            {
                Name = "btnKeyboard",
                Text = "Teclado",
                FlatStyle = FlatStyle.Flat,
                Size = new Size(75, 23),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left,
                TabStop = false,
                Visible = false
            };
            btnKeyboard.Location = new Point(8, ClientSize.Height - btnKeyboard.Height - 5);
            btnKeyboard.Click += (sender, e) => KeyboardPresenter?.Run();
            Controls.Add(btnKeyboard);
        }

        /// <summary>
        /// Set by the container; without it the keyboard button does nothing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IShowKeyboardPresenter KeyboardPresenter { get; set; }

        [DefaultValue(false)]
        public bool ShowKeyboardButton
        {
            get { return showKeyboardButton; }
            set
            {
                showKeyboardButton = value;
                btnKeyboard.Visible = value;
            }
        }
    }
}
