namespace AnyMail3
{
    partial class DBinit
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBinit));
            this.btn_DBcreate = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btn_tblcreate = new System.Windows.Forms.Button();
            this.cmb_tbl = new System.Windows.Forms.ComboBox();
            this.btn_dbdrop = new System.Windows.Forms.Button();
            this.btn_disttbl_create = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_DBcreate
            // 
            this.btn_DBcreate.Location = new System.Drawing.Point(325, 284);
            this.btn_DBcreate.Name = "btn_DBcreate";
            this.btn_DBcreate.Size = new System.Drawing.Size(104, 24);
            this.btn_DBcreate.TabIndex = 0;
            this.btn_DBcreate.Text = "DB作成";
            this.btn_DBcreate.UseVisualStyleBackColor = true;
            this.btn_DBcreate.Click += new System.EventHandler(this.btn_DBcreate_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(208, 31);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(396, 220);
            this.listBox1.TabIndex = 1;
            // 
            // btn_tblcreate
            // 
            this.btn_tblcreate.Location = new System.Drawing.Point(50, 31);
            this.btn_tblcreate.Name = "btn_tblcreate";
            this.btn_tblcreate.Size = new System.Drawing.Size(104, 24);
            this.btn_tblcreate.TabIndex = 2;
            this.btn_tblcreate.Text = "テーブル作成";
            this.btn_tblcreate.UseVisualStyleBackColor = true;
            this.btn_tblcreate.Click += new System.EventHandler(this.btn_tblcreate_Click);
            // 
            // cmb_tbl
            // 
            this.cmb_tbl.FormattingEnabled = true;
            this.cmb_tbl.Items.AddRange(new object[] {
            "tbl_recipient",
            "tbl_recip_group",
            "tbl_message",
            "tbl_job",
            "tbl_runstate",
            "tbl_sign",
            "tbl_attachment",
            "tbl_baseinfo",
            "tbl_distribute"});
            this.cmb_tbl.Location = new System.Drawing.Point(50, 77);
            this.cmb_tbl.Name = "cmb_tbl";
            this.cmb_tbl.Size = new System.Drawing.Size(132, 20);
            this.cmb_tbl.TabIndex = 3;
            // 
            // btn_dbdrop
            // 
            this.btn_dbdrop.Location = new System.Drawing.Point(465, 284);
            this.btn_dbdrop.Name = "btn_dbdrop";
            this.btn_dbdrop.Size = new System.Drawing.Size(104, 24);
            this.btn_dbdrop.TabIndex = 4;
            this.btn_dbdrop.Text = "DB削除";
            this.btn_dbdrop.UseVisualStyleBackColor = true;
            this.btn_dbdrop.Click += new System.EventHandler(this.btn_dbdrop_Click);
            // 
            // btn_disttbl_create
            // 
            this.btn_disttbl_create.Location = new System.Drawing.Point(180, 284);
            this.btn_disttbl_create.Name = "btn_disttbl_create";
            this.btn_disttbl_create.Size = new System.Drawing.Size(104, 24);
            this.btn_disttbl_create.TabIndex = 5;
            this.btn_disttbl_create.Text = "配布テーブル作成";
            this.btn_disttbl_create.UseVisualStyleBackColor = true;
            this.btn_disttbl_create.Click += new System.EventHandler(this.btn_disttbl_create_Click);
            // 
            // DBinit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 346);
            this.Controls.Add(this.btn_disttbl_create);
            this.Controls.Add(this.btn_dbdrop);
            this.Controls.Add(this.cmb_tbl);
            this.Controls.Add(this.btn_tblcreate);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.btn_DBcreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DBinit";
            this.Text = "DB初期化";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_DBcreate;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button btn_tblcreate;
        private System.Windows.Forms.ComboBox cmb_tbl;
        private System.Windows.Forms.Button btn_dbdrop;
        private System.Windows.Forms.Button btn_disttbl_create;
    }
}
