namespace RaltaVan
{
    partial class EventDataForm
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
            this.gbEventData = new System.Windows.Forms.GroupBox();
            this.cbxDataType = new System.Windows.Forms.ComboBox();
            this.lbDataType = new System.Windows.Forms.Label();
            this.tbElementName = new System.Windows.Forms.TextBox();
            this.lbElement = new System.Windows.Forms.Label();
            this.tbParentName = new System.Windows.Forms.TextBox();
            this.lbParent = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbEventData.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbEventData
            // 
            this.gbEventData.Controls.Add(this.cbxDataType);
            this.gbEventData.Controls.Add(this.lbDataType);
            this.gbEventData.Controls.Add(this.tbElementName);
            this.gbEventData.Controls.Add(this.lbElement);
            this.gbEventData.Location = new System.Drawing.Point(56, 121);
            this.gbEventData.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbEventData.Name = "gbEventData";
            this.gbEventData.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gbEventData.Size = new System.Drawing.Size(488, 218);
            this.gbEventData.TabIndex = 4;
            this.gbEventData.TabStop = false;
            this.gbEventData.Text = "SOLLETIXInLine_EventData";
            // 
            // cbxDataType
            // 
            this.cbxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDataType.FormattingEnabled = true;
            this.cbxDataType.Location = new System.Drawing.Point(29, 154);
            this.cbxDataType.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cbxDataType.Name = "cbxDataType";
            this.cbxDataType.Size = new System.Drawing.Size(225, 24);
            this.cbxDataType.TabIndex = 3;
            // 
            // lbDataType
            // 
            this.lbDataType.AutoSize = true;
            this.lbDataType.Location = new System.Drawing.Point(20, 123);
            this.lbDataType.Name = "lbDataType";
            this.lbDataType.Size = new System.Drawing.Size(141, 17);
            this.lbDataType.TabIndex = 2;
            this.lbDataType.Text = "SOLLETIXInLine_DataType";
            // 
            // tbElementName
            // 
            this.tbElementName.Location = new System.Drawing.Point(23, 73);
            this.tbElementName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbElementName.Name = "tbElementName";
            this.tbElementName.Size = new System.Drawing.Size(393, 22);
            this.tbElementName.TabIndex = 1;
            this.tbElementName.TextChanged += new System.EventHandler(this.tbElementName_TextChanged);
            // 
            // lbElement
            // 
            this.lbElement.AutoSize = true;
            this.lbElement.Location = new System.Drawing.Point(20, 44);
            this.lbElement.Name = "lbElement";
            this.lbElement.Size = new System.Drawing.Size(167, 17);
            this.lbElement.TabIndex = 0;
            this.lbElement.Text = "SOLLETIXInLine_ElementName";
            // 
            // tbParentName
            // 
            this.tbParentName.Location = new System.Drawing.Point(55, 39);
            this.tbParentName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbParentName.Name = "tbParentName";
            this.tbParentName.ReadOnly = true;
            this.tbParentName.Size = new System.Drawing.Size(489, 22);
            this.tbParentName.TabIndex = 6;
            // 
            // lbParent
            // 
            this.lbParent.AutoSize = true;
            this.lbParent.Location = new System.Drawing.Point(53, 9);
            this.lbParent.Name = "lbParent";
            this.lbParent.Size = new System.Drawing.Size(121, 17);
            this.lbParent.TabIndex = 5;
            this.lbParent.Text = "SOLLETIXInLine_Parent";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(171, 375);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "SOLLETIXInLine_Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(345, 375);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "SOLLETIXInLine_Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // EventDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 443);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tbParentName);
            this.Controls.Add(this.lbParent);
            this.Controls.Add(this.gbEventData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EventDataForm";
            this.gbEventData.ResumeLayout(false);
            this.gbEventData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbEventData;
        private System.Windows.Forms.ComboBox cbxDataType;
        private System.Windows.Forms.Label lbDataType;
        private System.Windows.Forms.TextBox tbElementName;
        private System.Windows.Forms.Label lbElement;
        private System.Windows.Forms.TextBox tbParentName;
        private System.Windows.Forms.Label lbParent;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
