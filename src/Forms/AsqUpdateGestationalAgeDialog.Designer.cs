namespace GalvoZa.Xo.Components.ASQ.Forms
{
    partial class AsqUpdateGestationalAgeDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.updateWeeks = new System.Windows.Forms.Button();
            this.currentGestationalAgeLabel = new System.Windows.Forms.Label();
            this.updatedGestationalAgeEntry = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(238, 124);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // updateWeeks
            // 
            this.updateWeeks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.updateWeeks.Location = new System.Drawing.Point(157, 124);
            this.updateWeeks.Name = "updateWeeks";
            this.updateWeeks.Size = new System.Drawing.Size(75, 23);
            this.updateWeeks.TabIndex = 4;
            this.updateWeeks.Text = "Update";
            this.updateWeeks.UseVisualStyleBackColor = true;
            this.updateWeeks.Click += new System.EventHandler(this.updateWeeks_Click);
            // 
            // currentGestationalAgeLabel
            // 
            this.currentGestationalAgeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentGestationalAgeLabel.Location = new System.Drawing.Point(203, 15);
            this.currentGestationalAgeLabel.Name = "currentGestationalAgeLabel";
            this.currentGestationalAgeLabel.Size = new System.Drawing.Size(29, 13);
            this.currentGestationalAgeLabel.TabIndex = 8;
            this.currentGestationalAgeLabel.Text = "0";
            // 
            // updatedGestationalAgeEntry
            // 
            this.updatedGestationalAgeEntry.Location = new System.Drawing.Point(235, 12);
            this.updatedGestationalAgeEntry.Name = "updatedGestationalAgeEntry";
            this.updatedGestationalAgeEntry.Size = new System.Drawing.Size(61, 20);
            this.updatedGestationalAgeEntry.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(181, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Gestational Age at Delivery (Weeks):";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(8, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(309, 65);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Information";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(295, 39);
            this.label2.TabIndex = 0;
            this.label2.Text = "The gestational age is used to determine the appropriate age-based Questionnaire " +
                "and activity printouts for infants.";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // AsqUpdateGestationalAgeDialog
            // 
            this.AcceptButton = this.updateWeeks;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(325, 153);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.currentGestationalAgeLabel);
            this.Controls.Add(this.updatedGestationalAgeEntry);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.updateWeeks);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AsqUpdateGestationalAgeDialog";
            this.Text = "Update Gestational Age at Delivery";
            this.Load += new System.EventHandler(this.AsqUpdateGestationalAgeDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button updateWeeks;
        private System.Windows.Forms.Label currentGestationalAgeLabel;
        private System.Windows.Forms.TextBox updatedGestationalAgeEntry;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
    }
}
