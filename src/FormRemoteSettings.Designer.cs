namespace CameraRemotePC
{
    partial class FormRemoteSettings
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPictureSize = new System.Windows.Forms.Button();
            this.btnPictureQuality = new System.Windows.Forms.Button();
            this.btnFocusMode = new System.Windows.Forms.Button();
            this.btnFlashMode = new System.Windows.Forms.Button();
            this.btnVideoSize = new System.Windows.Forms.Button();
            this.btnRecordDuration = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnFlashMode, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnFocusMode, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnPictureQuality, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnPictureSize, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnRecordDuration, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnVideoSize, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(214, 377);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // btnPictureSize
            // 
            this.btnPictureSize.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.btnPictureSize.BackgroundImage = global::CameraRemotePC.Properties.Resources.picture_size;
            this.btnPictureSize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPictureSize.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnPictureSize.Location = new System.Drawing.Point(13, 13);
            this.btnPictureSize.Name = "btnPictureSize";
            this.btnPictureSize.Size = new System.Drawing.Size(188, 54);
            this.btnPictureSize.TabIndex = 0;
            this.btnPictureSize.Text = "Picture Size";
            this.btnPictureSize.UseVisualStyleBackColor = false;
            this.btnPictureSize.Click += new System.EventHandler(this.btnPictureSize_Click);
            // 
            // btnPictureQuality
            // 
            this.btnPictureQuality.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.btnPictureQuality.BackgroundImage = global::CameraRemotePC.Properties.Resources.pic_quality;
            this.btnPictureQuality.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPictureQuality.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnPictureQuality.Location = new System.Drawing.Point(13, 73);
            this.btnPictureQuality.Name = "btnPictureQuality";
            this.btnPictureQuality.Size = new System.Drawing.Size(188, 54);
            this.btnPictureQuality.TabIndex = 1;
            this.btnPictureQuality.Text = "Picture Quality";
            this.btnPictureQuality.UseVisualStyleBackColor = false;
            this.btnPictureQuality.Click += new System.EventHandler(this.btnPictureQuality_Click);
            // 
            // btnFocusMode
            // 
            this.btnFocusMode.BackColor = System.Drawing.Color.DarkOrange;
            this.btnFocusMode.BackgroundImage = global::CameraRemotePC.Properties.Resources.pic_focus;
            this.btnFocusMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFocusMode.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnFocusMode.Location = new System.Drawing.Point(13, 253);
            this.btnFocusMode.Name = "btnFocusMode";
            this.btnFocusMode.Size = new System.Drawing.Size(188, 54);
            this.btnFocusMode.TabIndex = 2;
            this.btnFocusMode.Text = "Focus Mode";
            this.btnFocusMode.UseVisualStyleBackColor = false;
            this.btnFocusMode.Click += new System.EventHandler(this.btnFocusMode_Click);
            // 
            // btnFlashMode
            // 
            this.btnFlashMode.BackColor = System.Drawing.Color.Violet;
            this.btnFlashMode.BackgroundImage = global::CameraRemotePC.Properties.Resources.pic_flash;
            this.btnFlashMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFlashMode.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnFlashMode.Location = new System.Drawing.Point(13, 313);
            this.btnFlashMode.Name = "btnFlashMode";
            this.btnFlashMode.Size = new System.Drawing.Size(188, 55);
            this.btnFlashMode.TabIndex = 3;
            this.btnFlashMode.Text = "Flash Mode";
            this.btnFlashMode.UseVisualStyleBackColor = false;
            this.btnFlashMode.Click += new System.EventHandler(this.btnFlashMode_Click);
            // 
            // btnVideoSize
            // 
            this.btnVideoSize.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnVideoSize.BackgroundImage = global::CameraRemotePC.Properties.Resources.picture_size;
            this.btnVideoSize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnVideoSize.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnVideoSize.Location = new System.Drawing.Point(13, 133);
            this.btnVideoSize.Name = "btnVideoSize";
            this.btnVideoSize.Size = new System.Drawing.Size(188, 54);
            this.btnVideoSize.TabIndex = 4;
            this.btnVideoSize.Text = "Video Size";
            this.btnVideoSize.UseVisualStyleBackColor = false;
            this.btnVideoSize.Click += new System.EventHandler(this.btnVideoSize_Click);
            // 
            // btnRecordDuration
            // 
            this.btnRecordDuration.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnRecordDuration.BackgroundImage = global::CameraRemotePC.Properties.Resources.ic_menu_recent_history;
            this.btnRecordDuration.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRecordDuration.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRecordDuration.Location = new System.Drawing.Point(13, 193);
            this.btnRecordDuration.Name = "btnRecordDuration";
            this.btnRecordDuration.Size = new System.Drawing.Size(188, 54);
            this.btnRecordDuration.TabIndex = 5;
            this.btnRecordDuration.Text = "Record Time";
            this.btnRecordDuration.UseVisualStyleBackColor = false;
            this.btnRecordDuration.Click += new System.EventHandler(this.btnRecordDuration_Click);
            // 
            // FormRemoteSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 377);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormRemoteSettings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remote Camera Settings";
            this.TopMost = true;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnPictureSize;
        private System.Windows.Forms.Button btnPictureQuality;
        private System.Windows.Forms.Button btnFocusMode;
        private System.Windows.Forms.Button btnFlashMode;
        private System.Windows.Forms.Button btnRecordDuration;
        private System.Windows.Forms.Button btnVideoSize;
    }
}
