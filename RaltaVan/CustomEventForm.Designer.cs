namespace RaltaVan
{
    partial class CustomEventForm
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
            this.lbInputName = new System.Windows.Forms.Label();
            this.tbEventName = new System.Windows.Forms.TextBox();
            this.tbCusEventName = new System.Windows.Forms.TextBox();
            this.lbASEventName = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbPrefix = new System.Windows.Forms.Label();
            this.tbPrefix = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbInputName
            // 
            this.lbInputName.AutoSize = true;
            this.lbInputName.Location = new System.Drawing.Point(33, 80);
            this.lbInputName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbInputName.Name = "lbInputName";
            this.lbInputName.Size = new System.Drawing.Size(115, 13);
            this.lbInputName.TabIndex = 0;
            this.lbInputName.Text = "SOLLETIXInLine_InputName";
            // 
            // tbEventName
            // 
            this.tbEventName.Location = new System.Drawing.Point(35, 110);
            this.tbEventName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tbEventName.Name = "tbEventName";
            this.tbEventName.Size = new System.Drawing.Size(367, 20);
            this.tbEventName.TabIndex = 1;
            this.tbEventName.TextChanged += new System.EventHandler(this.tbEventName_TextChanged);
            // 
            // tbCusEventName
            // 
            this.tbCusEventName.Location = new System.Drawing.Point(33, 181);
            this.tbCusEventName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tbCusEventName.Name = "tbCusEventName";
            this.tbCusEventName.ReadOnly = true;
            this.tbCusEventName.Size = new System.Drawing.Size(367, 20);
            this.tbCusEventName.TabIndex = 2;
            // 
            // lbASEventName
            // 
            this.lbASEventName.AutoSize = true;
            this.lbASEventName.Location = new System.Drawing.Point(33, 154);
            this.lbASEventName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbASEventName.Name = "lbASEventName";
            this.lbASEventName.Size = new System.Drawing.Size(140, 13);
            this.lbASEventName.TabIndex = 3;
            this.lbASEventName.Text = "SOLLETIXInLine_ASCustomEvent";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(124, 236);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 24);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "SOLLETIXInLine_Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(230, 236);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "SOLLETIXInLine_Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbPrefix
            // 
            this.lbPrefix.AutoSize = true;
            this.lbPrefix.Location = new System.Drawing.Point(33, 20);
            this.lbPrefix.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbPrefix.Name = "lbPrefix";
            this.lbPrefix.Size = new System.Drawing.Size(89, 13);
            this.lbPrefix.TabIndex = 6;
            this.lbPrefix.Text = "SOLLETIXInLine_Prefix";
            // 
            // tbPrefix
            // 
            this.tbPrefix.Location = new System.Drawing.Point(35, 46);
            this.tbPrefix.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tbPrefix.Name = "tbPrefix";
            this.tbPrefix.Size = new System.Drawing.Size(176, 20);
            this.tbPrefix.TabIndex = 0;
            this.tbPrefix.TextChanged += new System.EventHandler(this.tbPrefix_TextChanged);
            // 
            // CustomEventForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 280);
            this.Controls.Add(this.tbPrefix);
            this.Controls.Add(this.lbPrefix);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbASEventName);
            this.Controls.Add(this.tbCusEventName);
            this.Controls.Add(this.tbEventName);
            this.Controls.Add(this.lbInputName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomEventForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CustomEventForm";
            this.Load += new System.EventHandler(this.CustomEventForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbInputName;
        private System.Windows.Forms.TextBox tbEventName;
        private System.Windows.Forms.TextBox tbCusEventName;
        private System.Windows.Forms.Label lbASEventName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbPrefix;
        private System.Windows.Forms.TextBox tbPrefix;
    }
}
