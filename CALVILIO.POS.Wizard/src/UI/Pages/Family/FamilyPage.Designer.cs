namespace CALVILIO.POS.Wizard.UI.Pages.Family
{
    partial class FamilyPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilyPage));
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblContentOf = new System.Windows.Forms.Label();
            this.lblFamilyName = new System.Windows.Forms.Label();
            this.lblContent = new System.Windows.Forms.Label();
            this.chklstBoxFamilies = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(448, 44);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // lblContentOf
            // 
            this.lblContentOf.Location = new System.Drawing.Point(230, 148);
            this.lblContentOf.Name = "lblContentOf";
            this.lblContentOf.Size = new System.Drawing.Size(98, 13);
            this.lblContentOf.TabIndex = 6;
            this.lblContentOf.Text = "Contenido de:";
            this.lblContentOf.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFamilyName
            // 
            this.lblFamilyName.AutoSize = true;
            this.lblFamilyName.Location = new System.Drawing.Point(332, 148);
            this.lblFamilyName.Name = "lblFamilyName";
            this.lblFamilyName.Size = new System.Drawing.Size(36, 13);
            this.lblFamilyName.TabIndex = 7;
            this.lblFamilyName.Text = "Family";
            // 
            // lblContent
            // 
            this.lblContent.AutoEllipsis = true;
            this.lblContent.Location = new System.Drawing.Point(230, 176);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(224, 52);
            this.lblContent.TabIndex = 8;
            // 
            // chklstBoxFamilies
            // 
            this.chklstBoxFamilies.CheckOnClick = true;
            this.chklstBoxFamilies.FormattingEnabled = true;
            this.chklstBoxFamilies.Location = new System.Drawing.Point(24, 132);
            this.chklstBoxFamilies.Name = "chklstBoxFamilies";
            this.chklstBoxFamilies.Size = new System.Drawing.Size(186, 154);
            this.chklstBoxFamilies.TabIndex = 9;
            // 
            // FamilyPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Seleccionar familias";
            this.Controls.Add(this.chklstBoxFamilies);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.lblFamilyName);
            this.Controls.Add(this.lblContentOf);
            this.Controls.Add(this.lblInfo);
            this.Name = "FamilyPage";
            this.Preface = "Seleccione las familias que desea usar con Ágora";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.lblContentOf, 0);
            this.Controls.SetChildIndex(this.lblFamilyName, 0);
            this.Controls.SetChildIndex(this.lblContent, 0);
            this.Controls.SetChildIndex(this.chklstBoxFamilies, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblContentOf;
        private System.Windows.Forms.Label lblFamilyName;
        private System.Windows.Forms.Label lblContent;
        private System.Windows.Forms.CheckedListBox chklstBoxFamilies;
    }
}
