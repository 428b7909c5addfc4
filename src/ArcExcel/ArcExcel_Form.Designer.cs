namespace ArcExcel
{
    partial class ArcExcel_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArcExcel_Form));
            this.chk_DateTimeStamp = new System.Windows.Forms.CheckBox();
            this.chkBx_fieldAlias = new System.Windows.Forms.CheckBox();
            this.chkBx_dmnSub = new System.Windows.Forms.CheckBox();
            this.btn_excel = new System.Windows.Forms.Button();
            this.txt_name = new System.Windows.Forms.TextBox();
            this.fieldsCheckBox = new System.Windows.Forms.CheckedListBox();
            this.layerDropDown = new System.Windows.Forms.ComboBox();
            this.btn_SortAbc = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnCSV = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // chk_DateTimeStamp
            // 
            this.chk_DateTimeStamp.AutoSize = true;
            this.chk_DateTimeStamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_DateTimeStamp.ForeColor = System.Drawing.Color.Black;
            this.chk_DateTimeStamp.Location = new System.Drawing.Point(240, 312);
            this.chk_DateTimeStamp.Name = "chk_DateTimeStamp";
            this.chk_DateTimeStamp.Size = new System.Drawing.Size(123, 17);
            this.chk_DateTimeStamp.TabIndex = 37;
            this.chk_DateTimeStamp.Text = "Date Time Stamp";
            this.chk_DateTimeStamp.UseVisualStyleBackColor = true;
            // 
            // chkBx_fieldAlias
            // 
            this.chkBx_fieldAlias.AutoSize = true;
            this.chkBx_fieldAlias.Checked = true;
            this.chkBx_fieldAlias.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBx_fieldAlias.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBx_fieldAlias.ForeColor = System.Drawing.Color.Black;
            this.chkBx_fieldAlias.Location = new System.Drawing.Point(240, 233);
            this.chkBx_fieldAlias.Name = "chkBx_fieldAlias";
            this.chkBx_fieldAlias.Size = new System.Drawing.Size(124, 30);
            this.chkBx_fieldAlias.TabIndex = 35;
            this.chkBx_fieldAlias.Text = "Use field Alias as\r\ncolumn header";
            this.chkBx_fieldAlias.UseVisualStyleBackColor = true;
            this.chkBx_fieldAlias.CheckedChanged += new System.EventHandler(this.chkBx_fieldAlias_CheckedChanged);
            // 
            // chkBx_dmnSub
            // 
            this.chkBx_dmnSub.AutoSize = true;
            this.chkBx_dmnSub.Checked = true;
            this.chkBx_dmnSub.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBx_dmnSub.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBx_dmnSub.ForeColor = System.Drawing.Color.Black;
            this.chkBx_dmnSub.Location = new System.Drawing.Point(240, 271);
            this.chkBx_dmnSub.Name = "chkBx_dmnSub";
            this.chkBx_dmnSub.Size = new System.Drawing.Size(142, 30);
            this.chkBx_dmnSub.TabIndex = 34;
            this.chkBx_dmnSub.Text = "Use domain and\r\nsubtype descriptions";
            this.chkBx_dmnSub.UseVisualStyleBackColor = true;
            // 
            // btn_excel
            // 
            this.btn_excel.BackColor = System.Drawing.Color.SpringGreen;
            this.btn_excel.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btn_excel.FlatAppearance.BorderSize = 0;
            this.btn_excel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_excel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_excel.ForeColor = System.Drawing.Color.Black;
            this.btn_excel.Location = new System.Drawing.Point(287, 71);
            this.btn_excel.Name = "btn_excel";
            this.btn_excel.Size = new System.Drawing.Size(76, 57);
            this.btn_excel.TabIndex = 33;
            this.btn_excel.Text = "Excel";
            this.btn_excel.UseVisualStyleBackColor = false;
            this.btn_excel.Click += new System.EventHandler(this.btn_excel_Click);
            // 
            // txt_name
            // 
            this.txt_name.ForeColor = System.Drawing.Color.Gray;
            this.txt_name.Location = new System.Drawing.Point(4, 308);
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(195, 20);
            this.txt_name.TabIndex = 30;
            this.txt_name.Text = "Name (optional)";
            this.txt_name.Click += new System.EventHandler(this.txt_name_Click);
            this.txt_name.Leave += new System.EventHandler(this.txt_name_Leave);
            // 
            // fieldsCheckBox
            // 
            this.fieldsCheckBox.CheckOnClick = true;
            this.fieldsCheckBox.FormattingEnabled = true;
            this.fieldsCheckBox.HorizontalScrollbar = true;
            this.fieldsCheckBox.Location = new System.Drawing.Point(4, 40);
            this.fieldsCheckBox.Name = "fieldsCheckBox";
            this.fieldsCheckBox.Size = new System.Drawing.Size(195, 259);
            this.fieldsCheckBox.TabIndex = 29;
            this.fieldsCheckBox.ThreeDCheckBoxes = true;
            this.fieldsCheckBox.SelectedIndexChanged += new System.EventHandler(this.fieldsCheckBox_SelectedIndexChanged);
            this.fieldsCheckBox.DoubleClick += new System.EventHandler(this.fieldsCheckBox_DoubleClick);
            // 
            // layerDropDown
            // 
            this.layerDropDown.FormattingEnabled = true;
            this.layerDropDown.Location = new System.Drawing.Point(4, 9);
            this.layerDropDown.Name = "layerDropDown";
            this.layerDropDown.Size = new System.Drawing.Size(195, 21);
            this.layerDropDown.TabIndex = 28;
            this.layerDropDown.Text = "Select Layer or Table";
            this.layerDropDown.DropDown += new System.EventHandler(this.layerDropDown_DropDown);
            this.layerDropDown.SelectedIndexChanged += new System.EventHandler(this.layerDropDown_SelectedIndexChanged);
            // 
            // btn_SortAbc
            // 
            this.btn_SortAbc.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SortAbc.BackgroundImage")));
            this.btn_SortAbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_SortAbc.Location = new System.Drawing.Point(201, 40);
            this.btn_SortAbc.Name = "btn_SortAbc";
            this.btn_SortAbc.Size = new System.Drawing.Size(28, 27);
            this.btn_SortAbc.TabIndex = 54;
            this.btn_SortAbc.UseVisualStyleBackColor = true;
            this.btn_SortAbc.Click += new System.EventHandler(this.btn_SortAbc_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUp.BackgroundImage")));
            this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnUp.Location = new System.Drawing.Point(201, 135);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(28, 27);
            this.btnUp.TabIndex = 55;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDown.BackgroundImage")));
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDown.Location = new System.Drawing.Point(201, 173);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(28, 27);
            this.btnDown.TabIndex = 56;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnCSV
            // 
            this.btnCSV.BackColor = System.Drawing.Color.GhostWhite;
            this.btnCSV.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnCSV.FlatAppearance.BorderSize = 0;
            this.btnCSV.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCSV.ForeColor = System.Drawing.Color.Black;
            this.btnCSV.Location = new System.Drawing.Point(288, 170);
            this.btnCSV.Name = "btnCSV";
            this.btnCSV.Size = new System.Drawing.Size(76, 57);
            this.btnCSV.TabIndex = 59;
            this.btnCSV.Text = "CSV";
            this.btnCSV.UseVisualStyleBackColor = false;
            this.btnCSV.Visible = false;
            this.btnCSV.Click += new System.EventHandler(this.btnCSV_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(328, 333);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(54, 51);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 60;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // ArcExcel_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(390, 390);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCSV);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btn_SortAbc);
            this.Controls.Add(this.chk_DateTimeStamp);
            this.Controls.Add(this.chkBx_fieldAlias);
            this.Controls.Add(this.chkBx_dmnSub);
            this.Controls.Add(this.btn_excel);
            this.Controls.Add(this.txt_name);
            this.Controls.Add(this.fieldsCheckBox);
            this.Controls.Add(this.layerDropDown);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ArcExcel_Form";
            this.Text = "ArcExcel for ArcMap 10.1";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.CheckBox chk_DateTimeStamp;
        private System.Windows.Forms.CheckBox chkBx_fieldAlias;
        private System.Windows.Forms.CheckBox chkBx_dmnSub;
        private System.Windows.Forms.Button btn_excel;
        private System.Windows.Forms.TextBox txt_name;
        private System.Windows.Forms.CheckedListBox fieldsCheckBox;
        private System.Windows.Forms.ComboBox layerDropDown;
        internal System.Windows.Forms.Button btn_SortAbc;
        internal System.Windows.Forms.Button btnUp;
        internal System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnCSV;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
