/*
 * Edits a list of MyAgoraUser entries in a one-column grid that shows each email, with add, edit
 * and delete buttons beside it. Adding and editing both go through EditUser, which raises
 * EditMyAgoraUser with a copy and stores the result unless the handler cancels. The control keeps
 * its own list and refills the whole grid from it after every change. MyAgoraUserControlBinder
 * links the control to a model property: OnBindTo loads the original users, UpdateModel writes the
 * current ones back, and IsDirty compares the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using Button = System.Windows.Forms.Button;
using Panel = System.Windows.Forms.Panel;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using CALVILIO.Windows.Forms.Extensions;

using LocalizationResources = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ApplicationCore.UI.Controls
{
    /// <summary>
    /// Owns the users list. The grid only displays it and is refilled from it by RefreshGrid.
    /// </summary>
    public class MyAgoraUserControl : UserControl
    {
        private readonly CALVILIO.Windows.Forms.DataGridView<MyAgoraUser> dgvUsers;
        private System.ComponentModel.IContainer components;
        private Button btnDeleteUser;
        private Button btnEditUser;
        private Button btnAddUser;
        private Panel pnlGroups;
        private readonly List<MyAgoraUser> users = new List<MyAgoraUser>();

        /// <summary>
        /// Starts with an empty handler so raising it never hits null. With no subscriber, Cancel
        /// stays false and the unchanged copy is stored.
        /// </summary>
        public event Action<EditMyAgoraUserEventArgs> EditMyAgoraUser = x => { };

        public MyAgoraUserControl()
        {
            // Runs first so that pnlGroups and the buttons exist before the grid is added to the
            // panel and the buttons are wired up.
            InitializeComponent();

            dgvUsers = new CALVILIO.Windows.Forms.DataGridView<MyAgoraUser>
                           {
                               Dock = DockStyle.Fill,
                               AllowSort = false
                           };
            dgvUsers.DisableHeaderStyles();
            pnlGroups.Controls.Add(dgvUsers);

            // The edit button and item activation both reach EditUser, and the delete button
            // reaches RemoveUser, through WithSelectedItem on the grid.
            Configure
                .TheScreen()
                .And.The(btnAddUser).HasImage(SkinManager.CurrentSkin.Icons.Add16)
                .And.The(btnEditUser).HasImage(SkinManager.CurrentSkin.Icons.Edit16)
                .And.The(btnDeleteUser).HasImage(SkinManager.CurrentSkin.Icons.Delete16)
                .And.On(btnAddUser).Click.Do(AddNewUser)
                .And.On(btnEditUser).Click.Do(dgvUsers.WithSelectedItem<MyAgoraUser>(EditUser))
                .And.On(btnDeleteUser).Click.Do(dgvUsers.WithSelectedItem<MyAgoraUser>(RemoveUser));

            Configure.The(dgvUsers)
                .And.AddColumn(x => Localize.Text(LocalizationResources.Cfg.MY_AGORA_USER_CONTROL_NAME_CLM)).BoundTo(x => x.Email)
                .And.OnItemActivated.Do(dgvUsers.WithSelectedItem<MyAgoraUser>(EditUser))
                ;

            dgvUsers.ColumnHeadersVisible = false;
        }

        public IEnumerable<MyAgoraUser> GetUsers()
        {
            // Returns a snapshot, so callers cannot change the internal list, and later edits do
            // not alter a set already handed out.
            return users.ToArray();
        }

        public void FillWith(IEnumerable<MyAgoraUser> users)
        {
            // Clearing first makes a refill replace the list rather than append to it.
            this.users.Clear();
            // AddRange throws ArgumentNullException on a null sequence, so callers must pass at
            // least an empty one.
            this.users.AddRange(users);
            RefreshGrid();
        }

        private void RemoveUser(MyAgoraUser user)
        {
            // Remove drops only the first entry equal to user. If none matches, the list is
            // unchanged, but the grid is still refilled.
            users.Remove(user);
            RefreshGrid();
        }

        private void EditUser(MyAgoraUser user)
        {
            // The handler gets a copy, so a cancelled edit leaves the listed user unchanged.
            var edit = new EditMyAgoraUserEventArgs(new MyAgoraUser
                                                        {
                                                            Email = user.Email,
                                                            Password = user.Password
                                                        });

            EditMyAgoraUser(edit);

            if (edit.Cancel) return;

            // Contains and IndexOf match by Equals. An existing user is replaced in place and
            // keeps its grid position. A new user from AddNewUser is not in the list, so it is
            // appended.
            if (users.Contains(user))
                users[users.IndexOf(user)] = edit.User;
            else
                users.Add(edit.User);

            RefreshGrid();
        }

        private void AddNewUser()
        {
            // A blank user goes through the same edit path, so cancelling the add leaves the list
            // untouched.
            EditUser(new MyAgoraUser());
        }

        private void RefreshGrid()
        {
            dgvUsers.FillWith(users);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only on an explicit Dispose, not from a finalizer.
            // base.Dispose then handles the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the buttons in a column at x 278, 28 px apart (y 8, 36, 64). Anchored top-right,
        /// they keep an 8 px gap to the right edge, since 278 + 24 = 302 of the 310 px width, while
        /// the panel stretches on all sides.
        /// </summary>
        private void InitializeComponent()
        {
            btnDeleteUser = new Button();
            btnEditUser = new Button();
            btnAddUser = new Button();
            pnlGroups = new Panel();
            SuspendLayout();
            // 
            // btnDeleteUser
            // 
            btnDeleteUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDeleteUser.FlatStyle = FlatStyle.Flat;
            btnDeleteUser.Location = new System.Drawing.Point(278, 64);
            btnDeleteUser.Name = "btnDeleteUser";
            btnDeleteUser.Size = new System.Drawing.Size(24, 23);
            btnDeleteUser.TabIndex = 10;
            btnDeleteUser.UseVisualStyleBackColor = true;
            // 
            // btnEditUser
            // 
            btnEditUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEditUser.FlatStyle = FlatStyle.Flat;
            btnEditUser.Location = new System.Drawing.Point(278, 36);
            btnEditUser.Name = "btnEditUser";
            btnEditUser.Size = new System.Drawing.Size(24, 23);
            btnEditUser.TabIndex = 9;
            btnEditUser.UseVisualStyleBackColor = true;
            // 
            // btnAddUser
            // 
            btnAddUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAddUser.FlatStyle = FlatStyle.Flat;
            btnAddUser.Location = new System.Drawing.Point(278, 8);
            btnAddUser.Name = "btnAddUser";
            btnAddUser.Size = new System.Drawing.Size(24, 23);
            btnAddUser.TabIndex = 8;
            btnAddUser.UseVisualStyleBackColor = true;
            // 
            // pnlGroups
            // 
            pnlGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlGroups.Location = new System.Drawing.Point(0, 0);
            pnlGroups.Name = "pnlGroups";
            pnlGroups.Size = new System.Drawing.Size(270, 102);
            pnlGroups.TabIndex = 7;
            // 
            // MyAgoraUserControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnDeleteUser);
            Controls.Add(btnEditUser);
            Controls.Add(btnAddUser);
            Controls.Add(pnlGroups);
            Name = "MyAgoraUserControl";
            Size = new System.Drawing.Size(310, 104);
            ResumeLayout(false);
        }

        /// <summary>
        /// The handler reads and changes the copy through User. The private setter stops it
        /// swapping in another object, and setting Cancel makes EditUser discard the result.
        /// </summary>
        public class EditMyAgoraUserEventArgs
        {
            public EditMyAgoraUserEventArgs(MyAgoraUser user)
            {
                User = user;
                Cancel = false;
            }

            public MyAgoraUser User { get; private set; }

            public bool Cancel { get; set; }
        }
    }

    /// <summary>
    /// Binds the control to a model property that holds a sequence of MyAgoraUser.
    /// </summary>
    public class MyAgoraUserControlBinder<TModel> : BasicControlBinder<MyAgoraUserControl, TModel>
    {
        public MyAgoraUserControlBinder(MyAgoraUserControl control, string propertyName, CALVILIO.Windows.Forms.IErrorProvider errorProvider)
            : base(control, propertyName, errorProvider)
        {
        }
     
        public override bool UpdateModel()
        {
            var value = Control.GetUsers();
            // The model gets its own array, separate from the control's list.
            PropertyNavigator.SetValue(Model, value.ToArray());
            // Always reports success, because no validation happens here.
            return true;
        }

        public override void OnBindTo()
        {
            // OriginalValue must be an IEnumerable<MyAgoraUser>. Any other type fails the cast,
            // and null fails in FillWith.
            Control.FillWith((IEnumerable<MyAgoraUser>) OriginalValue);
        }

        public override bool IsDirty
        {
            get
            {
                var original = (IEnumerable<MyAgoraUser>) OriginalValue;
                // The comparison depends on order as well as on Equals, so the same users in a
                // different order count as unsaved changes.
                return !Control.GetUsers().SequenceEqual(original);
            }
        }
    }
}
