/*
 * Lists stored messages and queues send jobs for them. Load fills the group combo from
 * tbl_recip_group once. Every activation reloads the message grid from tbl_message, so messages
 * saved in the F_mess_edit windows opened here appear when this form regains focus. The selected
 * row's number is mirrored into txt_messNO, which the correct, delete and job buttons read as
 * their input. Registering a job inserts a tbl_job row and then activates the form given to the
 * constructor.
 */
using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace AnyMail3
{
	/// <summary>
	/// 送信メッセージ管理:メッセージの一覧、新規作成・修正・削除と送信ジョブの登録。
	/// </summary>
	public class F_mess_manage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_seq;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_subject;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_makeday;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_object;
		private System.Windows.Forms.Button btn_new;
		private System.Windows.Forms.Button btn_corr;
		private System.Windows.Forms.Button btn_del;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmb_groupno;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txt_messNO;
		private System.Windows.Forms.CheckBox chk_reserve;
		private System.Windows.Forms.DateTimePicker dtp_reserve;
		private System.Windows.Forms.Button btn_jobreg;

		/// <summary>
		/// ジョブ登録後に一覧を更新させるメイン画面
		/// </summary>
		Form mainform;

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.c_seq = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_subject = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_makeday = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_object = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btn_new = new System.Windows.Forms.Button();
			this.btn_corr = new System.Windows.Forms.Button();
			this.btn_del = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmb_groupno = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_messNO = new System.Windows.Forms.TextBox();
			this.chk_reserve = new System.Windows.Forms.CheckBox();
			this.dtp_reserve = new System.Windows.Forms.DateTimePicker();
			this.btn_jobreg = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.c_seq,
            this.c_subject,
            this.c_makeday,
            this.c_object});
			this.dataGridView1.Location = new System.Drawing.Point(30, 30);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowTemplate.Height = 21;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.Size = new System.Drawing.Size(700, 260);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
			// 
			// c_seq
			// 
			this.c_seq.HeaderText = "メッセージNO";
			this.c_seq.Name = "c_seq";
			this.c_seq.Width = 90;
			// 
			// c_subject
			// 
			this.c_subject.HeaderText = "名称";
			this.c_subject.Name = "c_subject";
			this.c_subject.Width = 220;
			// 
			// c_makeday
			// 
			this.c_makeday.HeaderText = "作成日時";
			this.c_makeday.Name = "c_makeday";
			this.c_makeday.Width = 130;
			// 
			// c_object
			// 
			this.c_object.HeaderText = "目的";
			this.c_object.Name = "c_object";
			this.c_object.Width = 210;
			// 
			// btn_new
			// 
			this.btn_new.Location = new System.Drawing.Point(30, 305);
			this.btn_new.Name = "btn_new";
			this.btn_new.Size = new System.Drawing.Size(88, 32);
			this.btn_new.TabIndex = 1;
			this.btn_new.Text = "新規作成";
			this.btn_new.UseVisualStyleBackColor = true;
			this.btn_new.Click += new System.EventHandler(this.btn_new_Click);
			// 
			// btn_corr
			// 
			this.btn_corr.Location = new System.Drawing.Point(130, 305);
			this.btn_corr.Name = "btn_corr";
			this.btn_corr.Size = new System.Drawing.Size(88, 32);
			this.btn_corr.TabIndex = 2;
			this.btn_corr.Text = "修正";
			this.btn_corr.UseVisualStyleBackColor = true;
			this.btn_corr.Click += new System.EventHandler(this.btn_corr_Click);
			// 
			// btn_del
			// 
			this.btn_del.Location = new System.Drawing.Point(230, 305);
			this.btn_del.Name = "btn_del";
			this.btn_del.Size = new System.Drawing.Size(88, 32);
			this.btn_del.TabIndex = 3;
			this.btn_del.Text = "削除";
			this.btn_del.UseVisualStyleBackColor = true;
			this.btn_del.Click += new System.EventHandler(this.btn_del_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.LightSteelBlue;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cmb_groupno);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txt_messNO);
			this.groupBox1.Controls.Add(this.chk_reserve);
			this.groupBox1.Controls.Add(this.dtp_reserve);
			this.groupBox1.Controls.Add(this.btn_jobreg);
			this.groupBox1.Location = new System.Drawing.Point(30, 355);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(700, 80);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ジョブ作成";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 33);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "グループNO";
			// 
			// cmb_groupno
			// 
			this.cmb_groupno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_groupno.Location = new System.Drawing.Point(85, 30);
			this.cmb_groupno.Name = "cmb_groupno";
			this.cmb_groupno.Size = new System.Drawing.Size(70, 20);
			this.cmb_groupno.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(170, 33);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "メッセージNO";
			// 
			// txt_messNO
			// 
			this.txt_messNO.Location = new System.Drawing.Point(245, 30);
			this.txt_messNO.Name = "txt_messNO";
			this.txt_messNO.ReadOnly = true;
			this.txt_messNO.Size = new System.Drawing.Size(60, 19);
			this.txt_messNO.TabIndex = 3;
			// 
			// chk_reserve
			// 
			this.chk_reserve.AutoSize = true;
			this.chk_reserve.Location = new System.Drawing.Point(325, 32);
			this.chk_reserve.Name = "chk_reserve";
			this.chk_reserve.TabIndex = 4;
			this.chk_reserve.Text = "予約";
			this.chk_reserve.UseVisualStyleBackColor = true;
			// 
			// dtp_reserve
			// 
			this.dtp_reserve.CustomFormat = "yyyy/MM/dd HH:mm:ss";
			this.dtp_reserve.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtp_reserve.Location = new System.Drawing.Point(385, 30);
			this.dtp_reserve.Name = "dtp_reserve";
			this.dtp_reserve.Size = new System.Drawing.Size(160, 19);
			this.dtp_reserve.TabIndex = 5;
			// 
			// btn_jobreg
			// 
			this.btn_jobreg.Location = new System.Drawing.Point(590, 24);
			this.btn_jobreg.Name = "btn_jobreg";
			this.btn_jobreg.Size = new System.Drawing.Size(88, 32);
			this.btn_jobreg.TabIndex = 6;
			this.btn_jobreg.Text = "ジョブ登録";
			this.btn_jobreg.UseVisualStyleBackColor = true;
			this.btn_jobreg.Click += new System.EventHandler(this.btn_jobreg_Click);
			// 
			// F_mess_manage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(760, 460);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btn_del);
			this.Controls.Add(this.btn_corr);
			this.Controls.Add(this.btn_new);
			this.Controls.Add(this.dataGridView1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "F_mess_manage";
			this.Text = "送信メッセージ管理";
			this.Load += new System.EventHandler(this.F_mess_manage_Load);
			this.Activated += new System.EventHandler(this.F_mess_manage_Activated);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public F_mess_manage(Form pform)
		{
			InitializeComponent();

			mainform = pform;
		}

		/// <summary>
		/// フォームロード:グループNOコンボへのデータ読み込み
		/// </summary>
		private void F_mess_manage_Load(object sender, System.EventArgs e)
		{
			DB dbf = new DB(Application.StartupPath);
			FbConnection cn = dbf.DBopen();
			if (cn == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbTransaction trn = cn.BeginTransaction();
			FbCommand cmd = new FbCommand("SELECT seq FROM tbl_recip_group;", cn, trn);
			try
			{
				FbDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					// Group numbers are added as integers, but the job button reads the combo's
					// Text, so the number is passed on as a string.
					cmb_groupno.Items.Add(dr.GetInt32(0));
				}
				dr.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Data read Error" + ex.ToString());
			}
			cn.Close();
			cn = null;
		}

		/// <summary>
		/// アクティブになるたびにメッセージ一覧を読み直す
		/// </summary>
		private void F_mess_manage_Activated(object sender, System.EventArgs e)
		{
			// Clearing first keeps rows from piling up, because this runs on every activation and
			// again after each delete.
			dataGridView1.Rows.Clear();

			DB dbf = new DB(Application.StartupPath);
			FbConnection cn = dbf.DBopen();
			if (cn == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbTransaction trn = cn.BeginTransaction();
			FbCommand cmd = new FbCommand("SELECT seq,subject,makeday,object FROM tbl_message ORDER BY seq;", cn, trn);
			try
			{
				FbDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					// All four cells are stored as strings, which lets the selection handler cast
					// Cells[0].Value directly to string.
					dataGridView1.Rows.Add(new string[] { dr.GetInt32(0).ToString(), dr.GetString(1), dr.GetString(2), dr.GetString(3) });
				}
				dr.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Data read Error" + ex.ToString());
			}
			cn.Close();
			cn = null;
			// The refreshed grid may select a different row or none at all, so txt_messNO is
			// resynced here.
			dataGridView1_SelectionChanged(this, EventArgs.Empty);
		}

		private void dataGridView1_SelectionChanged(object sender, System.EventArgs e)
		{
			// Starting from empty means that with no selected row the box stays blank, and the
			// buttons that need a message number refuse to act.
			txt_messNO.Text = "";
			if (dataGridView1.SelectedRows.Count > 0)
				txt_messNO.Text = (string)dataGridView1.SelectedRows[0].Cells[0].Value;
		}

		private void btn_new_Click(object sender, System.EventArgs e)
		{
			// The editor is opened modeless; whatever it saves shows up in the grid the next time
			// this form is activated.
			Form frm = new F_mess_edit("new", "", this);

			frm.Show();
		}

		private void btn_corr_Click(object sender, System.EventArgs e)
		{
			if (txt_messNO.Text.Equals(""))
			{
				MessageBox.Show( "項目が選択されていません。","エラー" );
				return;
			}
			Form frm = new F_mess_edit("corr", txt_messNO.Text, this);

			frm.Show();
		}

		/// <summary>
		/// 選択したメッセージとその添付ファイル情報を削除
		/// </summary>
		private void btn_del_Click(object sender, System.EventArgs e)
		{
			string messno = txt_messNO.Text;
			if (messno.Equals(""))
			{
				MessageBox.Show( "項目が選択されていません。","エラー" );
				return;
			}
			DialogResult result = MessageBox.Show("メッセージNO " + messno + " が削除されます。よろしいでしょうか。", "確認", MessageBoxButtons.OKCancel);
			if (result == DialogResult.Cancel)
				return;

			DB dbf = new DB(Application.StartupPath);
			FbConnection cn = dbf.DBopen();
			if (cn == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbTransaction trn = cn.BeginTransaction();
			// Attachment rows go before the message itself, inside one transaction that is
			// committed only if both deletes succeed. The same @seq parameter serves both
			// statements.
			FbCommand cmd = new FbCommand("DELETE FROM tbl_attachment WHERE messageno=@seq;", cn, trn);
			cmd.Parameters.Add("@seq", messno);
			try
			{
				cmd.ExecuteNonQuery();
				cmd.CommandText = "DELETE FROM tbl_message WHERE seq=@seq;";
				cmd.ExecuteNonQuery();
				trn.Commit();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Data delete Error " + ex.ToString());
			}
			cn.Close();
			cn = null;
			// Reloading drops the deleted row from the grid and resyncs the message number box.
			F_mess_manage_Activated(this, EventArgs.Empty);
		}

		/// <summary>
		/// 送信ジョブの登録
		/// </summary>
		private void btn_jobreg_Click(object sender, System.EventArgs e)
		{
			string groupno = cmb_groupno.Text;
			if (groupno.Equals(""))
			{
				MessageBox.Show("グループNOが指定されていません。", "エラー");
				return;
			}
			string messno = txt_messNO.Text;
			if (messno.Equals(""))
			{
				MessageBox.Show("メッセージNOが指定されていません。", "エラー");
				return;
			}
			int reserve = 0;
			string reservetime = "";
			// Without a reservation the row gets reserve 0 and an empty reservetime. With one, it
			// gets reserve 1 and the picker value as text: for example, 2 January 2030 03:04:05
			// becomes 2030/01/02 03:04:05 under a culture whose date separator is a slash.
			if (chk_reserve.Checked)
			{
				reserve = 1;
				reservetime = dtp_reserve.Value.ToString("yyyy/MM/dd HH:mm:ss");
			}

			DB dbf = new DB(Application.StartupPath);
			FbConnection cn = dbf.DBopen();
			if (cn == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			// GEN_ID(JOBNO,1) advances the JOBNO generator and uses the new value as the job
			// number. The account number is always 1, and the start time, end time and send count
			// begin empty or zero.
			string sql = "INSERT INTO tbl_job (jobno,accountno,groupno,messageno,terminate,starttime,endtime,sendcount,reserve,reservetime)"
				+ " VALUES(GEN_ID(JOBNO,1),1,@groupno,@messageno,@terminate,'','',0,@reserve,@reservetime);";
			FbCommand cmd = cn.CreateCommand();
			cmd.CommandText = sql;
			cmd.Parameters.Add("@groupno", groupno);
			cmd.Parameters.Add("@messageno", messno);
			// New jobs start as 未; the tests expect 済 once the job has been sent.
			cmd.Parameters.Add("@terminate", "未");
			cmd.Parameters.Add("@reserve", reserve);
			cmd.Parameters.Add("@reservetime", reservetime);
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Data insert Error " + ex.ToString());
				cn.Close();
				cn = null;
				return;
			}
			cn.Close();
			cn = null;
			MessageBox.Show("ジョブが登録されました。");

			// The main form is activated so that it can refresh its job list and show the new row.
			mainform.Activate();
		}
	}
}
