namespace AnyMail3
{
    partial class F_recipmanage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(F_recipmanage));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_csvread = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.label7 = new System.Windows.Forms.Label();
            this.cmb_groupno = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_groupname = new System.Windows.Forms.TextBox();
            this.btn_reg = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.btn_del = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btn_clear = new System.Windows.Forms.Button();
            this.btn_csvwrite = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chk_part = new System.Windows.Forms.CheckBox();
            this.btn_retrive = new System.Windows.Forms.Button();
            this.txt_mailaddress = new System.Windows.Forms.TextBox();
            this.txt_name = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mailaddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dupli = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(246, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "1.新規に受信者を登録し、グループを作成する手順";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(52, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(343, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "(1)受信者をcsvファイルに、名前,メールアドレスの順で作成しておきます。\r\n";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(52, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(190, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "(2)csvファイル読込みボタンを押します。\r\n";
            // 
            // btn_csvread
            // 
            this.btn_csvread.Location = new System.Drawing.Point(706, 12);
            this.btn_csvread.Name = "btn_csvread";
            this.btn_csvread.Size = new System.Drawing.Size(98, 26);
            this.btn_csvread.TabIndex = 3;
            this.btn_csvread.Text = "csvファイル読込";
            this.btn_csvread.UseVisualStyleBackColor = true;
            this.btn_csvread.Click += new System.EventHandler(this.btn_csvread_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(52, 105);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(256, 24);
            this.label4.TabIndex = 4;
            this.label4.Text = "(3)登録された受信者が受信者一覧に表示されます。\r\n    この表で追加、削除が可能です。\r\n";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(52, 141);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(188, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "(4)グループNO及び名称を記入します。";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(52, 163);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(127, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "(5)登録ボタンを押します。";
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name,
            this.mailaddress,
            this.dupli});
            this.dataGridView1.Location = new System.Drawing.Point(459, 49);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(490, 344);
            this.dataGridView1.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(17, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "グループNO";
            // 
            // cmb_groupno
            // 
            this.cmb_groupno.FormattingEnabled = true;
            this.cmb_groupno.Location = new System.Drawing.Point(82, 21);
            this.cmb_groupno.Name = "cmb_groupno";
            this.cmb_groupno.Size = new System.Drawing.Size(75, 20);
            this.cmb_groupno.TabIndex = 9;
            this.cmb_groupno.SelectedIndexChanged += new System.EventHandler(this.cmb_groupno_SelectedIndexChanged);
            this.cmb_groupno.TextChanged += new System.EventHandler(this.cmb_groupno_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 12);
            this.label8.TabIndex = 10;
            this.label8.Text = "グループ名";
            // 
            // txt_groupname
            // 
            this.txt_groupname.Location = new System.Drawing.Point(82, 68);
            this.txt_groupname.Name = "txt_groupname";
            this.txt_groupname.Size = new System.Drawing.Size(197, 19);
            this.txt_groupname.TabIndex = 11;
            // 
            // btn_reg
            // 
            this.btn_reg.Location = new System.Drawing.Point(301, 48);
            this.btn_reg.Name = "btn_reg";
            this.btn_reg.Size = new System.Drawing.Size(57, 39);
            this.btn_reg.TabIndex = 12;
            this.btn_reg.Text = "登録";
            this.btn_reg.UseVisualStyleBackColor = true;
            this.btn_reg.Click += new System.EventHandler(this.btn_reg_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 209);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(174, 12);
            this.label9.TabIndex = 13;
            this.label9.Text = "2.グループのメンバーを変更する手順";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(52, 238);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(194, 12);
            this.label10.TabIndex = 14;
            this.label10.Text = "(1)変更したいグループNOを選択します。\r\n";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(52, 263);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(275, 48);
            this.label11.TabIndex = 15;
            this.label11.Text = "(2)登録されている受信者が受信者一覧に表示されます。\r\n    この表で追加、削除が可能です。\r\n\u3000 またcsvファイルで追加分を読込ませることも可能です。\r\n\r\n";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(52, 311);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(127, 12);
            this.label12.TabIndex = 16;
            this.label12.Text = "(3)登録ボタンを押します。";
            // 
            // btn_del
            // 
            this.btn_del.Location = new System.Drawing.Point(381, 48);
            this.btn_del.Name = "btn_del";
            this.btn_del.Size = new System.Drawing.Size(57, 39);
            this.btn_del.TabIndex = 17;
            this.btn_del.Text = "削除";
            this.btn_del.UseVisualStyleBackColor = true;
            this.btn_del.Click += new System.EventHandler(this.btn_del_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(22, 359);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(127, 12);
            this.label13.TabIndex = 18;
            this.label13.Text = "3.グループを削除する手順";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(46, 391);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(194, 12);
            this.label14.TabIndex = 19;
            this.label14.Text = "(1)削除したいグループNOを選択します。\r\n";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(46, 417);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(127, 12);
            this.label15.TabIndex = 20;
            this.label15.Text = "(2)削除ボタンを押します。";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 586);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(975, 22);
            this.statusStrip1.TabIndex = 21;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // btn_clear
            // 
            this.btn_clear.Location = new System.Drawing.Point(459, 12);
            this.btn_clear.Name = "btn_clear";
            this.btn_clear.Size = new System.Drawing.Size(98, 26);
            this.btn_clear.TabIndex = 22;
            this.btn_clear.Text = "データクリア";
            this.btn_clear.UseVisualStyleBackColor = true;
            this.btn_clear.Click += new System.EventHandler(this.btn_clear_Click);
            // 
            // btn_csvwrite
            // 
            this.btn_csvwrite.Location = new System.Drawing.Point(827, 12);
            this.btn_csvwrite.Name = "btn_csvwrite";
            this.btn_csvwrite.Size = new System.Drawing.Size(98, 26);
            this.btn_csvwrite.TabIndex = 23;
            this.btn_csvwrite.Text = "csvファイル書込";
            this.btn_csvwrite.UseVisualStyleBackColor = true;
            this.btn_csvwrite.Click += new System.EventHandler(this.btn_csvwrite_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cmb_groupno);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.txt_groupname);
            this.groupBox1.Controls.Add(this.btn_reg);
            this.groupBox1.Controls.Add(this.btn_del);
            this.groupBox1.Location = new System.Drawing.Point(24, 457);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(467, 110);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "グループ管理";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.groupBox2.Controls.Add(this.chk_part);
            this.groupBox2.Controls.Add(this.btn_retrive);
            this.groupBox2.Controls.Add(this.txt_mailaddress);
            this.groupBox2.Controls.Add(this.txt_name);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Location = new System.Drawing.Point(520, 417);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(362, 150);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "登録者検索";
            // 
            // chk_part
            // 
            this.chk_part.AutoSize = true;
            this.chk_part.Location = new System.Drawing.Point(41, 110);
            this.chk_part.Name = "chk_part";
            this.chk_part.Size = new System.Drawing.Size(96, 16);
            this.chk_part.TabIndex = 14;
            this.chk_part.Text = "部分一致有効";
            this.chk_part.UseVisualStyleBackColor = true;
            // 
            // btn_retrive
            // 
            this.btn_retrive.Location = new System.Drawing.Point(278, 44);
            this.btn_retrive.Name = "btn_retrive";
            this.btn_retrive.Size = new System.Drawing.Size(57, 39);
            this.btn_retrive.TabIndex = 13;
            this.btn_retrive.Text = "検索";
            this.btn_retrive.UseVisualStyleBackColor = true;
            this.btn_retrive.Click += new System.EventHandler(this.btn_retrive_Click);
            // 
            // txt_mailaddress
            // 
            this.txt_mailaddress.Location = new System.Drawing.Point(107, 67);
            this.txt_mailaddress.Name = "txt_mailaddress";
            this.txt_mailaddress.Size = new System.Drawing.Size(126, 19);
            this.txt_mailaddress.TabIndex = 3;
            // 
            // txt_name
            // 
            this.txt_name.Location = new System.Drawing.Point(107, 34);
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(126, 19);
            this.txt_name.TabIndex = 2;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(27, 67);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(69, 12);
            this.label17.TabIndex = 1;
            this.label17.Text = "メールアドレス";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(27, 32);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 12);
            this.label16.TabIndex = 0;
            this.label16.Text = "名前";
            // 
            // name
            // 
            this.name.HeaderText = "名前";
            this.name.Name = "name";
            // 
            // mailaddress
            // 
            this.mailaddress.HeaderText = "メールアドレス";
            this.mailaddress.Name = "mailaddress";
            this.mailaddress.Width = 320;
            // 
            // dupli
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dupli.DefaultCellStyle = dataGridViewCellStyle1;
            this.dupli.HeaderText = "＊";
            this.dupli.Name = "dupli";
            this.dupli.Width = 25;
            // 
            // F_recipmanage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(975, 608);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_csvwrite);
            this.Controls.Add(this.btn_clear);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btn_csvread);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "F_recipmanage";
            this.Text = "受信者管理";
            this.Load += new System.EventHandler(this.F_recipmanage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_csvread;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmb_groupno;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txt_groupname;
        private System.Windows.Forms.Button btn_reg;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btn_del;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button btn_clear;
        private System.Windows.Forms.Button btn_csvwrite;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txt_mailaddress;
        private System.Windows.Forms.TextBox txt_name;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btn_retrive;
        private System.Windows.Forms.CheckBox chk_part;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn mailaddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn dupli;
    }
}
