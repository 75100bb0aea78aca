/*
 * Edits the single sending-account row of tbl_baseinfo. On load, the form fills its boxes from the
 * row with seq=1. The register button replaces the whole table with one new seq=1 row built from
 * the boxes. Each handler opens its own connection through DB on the startup folder, so the
 * handlers share nothing but the controls. The credential check box is stored as the integer 1 or
 * 0.
 */
using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace AnyMail3
{
	/// <summary>
	/// 環境設定:送信に使うアカウントをtbl_baseinfoのseq=1の1行に登録します。
	/// </summary>
	public class F_Env : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_smtp_server;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txt_my_mail_address;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txt_sender;
		private System.Windows.Forms.CheckBox chk_credential;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txt_user_name;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txt_pass_word;
		private System.Windows.Forms.Button btn_reg;

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txt_smtp_server = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_my_mail_address = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_sender = new System.Windows.Forms.TextBox();
			this.chk_credential = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txt_user_name = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txt_pass_word = new System.Windows.Forms.TextBox();
			this.btn_reg = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(30, 30);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "SMTPサーバー";
			// 
			// txt_smtp_server
			// 
			this.txt_smtp_server.Location = new System.Drawing.Point(140, 27);
			this.txt_smtp_server.Name = "txt_smtp_server";
			this.txt_smtp_server.Size = new System.Drawing.Size(250, 19);
			this.txt_smtp_server.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(30, 60);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "メールアドレス";
			// 
			// txt_my_mail_address
			// 
			this.txt_my_mail_address.Location = new System.Drawing.Point(140, 57);
			this.txt_my_mail_address.Name = "txt_my_mail_address";
			this.txt_my_mail_address.Size = new System.Drawing.Size(250, 19);
			this.txt_my_mail_address.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(30, 90);
			this.label3.Name = "label3";
			this.label3.TabIndex = 4;
			this.label3.Text = "送信者名";
			// 
			// txt_sender
			// 
			this.txt_sender.Location = new System.Drawing.Point(140, 87);
			this.txt_sender.Name = "txt_sender";
			this.txt_sender.Size = new System.Drawing.Size(250, 19);
			this.txt_sender.TabIndex = 5;
			// 
			// chk_credential
			// 
			this.chk_credential.AutoSize = true;
			this.chk_credential.Location = new System.Drawing.Point(32, 120);
			this.chk_credential.Name = "chk_credential";
			this.chk_credential.TabIndex = 6;
			this.chk_credential.Text = "SMTP認証";
			this.chk_credential.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(30, 150);
			this.label4.Name = "label4";
			this.label4.TabIndex = 7;
			this.label4.Text = "ユーザー名";
			// 
			// txt_user_name
			// 
			this.txt_user_name.Location = new System.Drawing.Point(140, 147);
			this.txt_user_name.Name = "txt_user_name";
			this.txt_user_name.Size = new System.Drawing.Size(250, 19);
			this.txt_user_name.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(30, 180);
			this.label5.Name = "label5";
			this.label5.TabIndex = 9;
			this.label5.Text = "パスワード";
			// 
			// txt_pass_word
			// 
			this.txt_pass_word.Location = new System.Drawing.Point(140, 177);
			this.txt_pass_word.Name = "txt_pass_word";
			this.txt_pass_word.PasswordChar = '*';
			this.txt_pass_word.Size = new System.Drawing.Size(250, 19);
			this.txt_pass_word.TabIndex = 10;
			// 
			// btn_reg
			// 
			this.btn_reg.Location = new System.Drawing.Point(300, 215);
			this.btn_reg.Name = "btn_reg";
			this.btn_reg.Size = new System.Drawing.Size(88, 32);
			this.btn_reg.TabIndex = 11;
			this.btn_reg.Text = "登録";
			this.btn_reg.UseVisualStyleBackColor = true;
			this.btn_reg.Click += new System.EventHandler(this.btn_reg_Click);
			// 
			// F_Env
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(420, 265);
			this.Controls.Add(this.btn_reg);
			this.Controls.Add(this.txt_pass_word);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txt_user_name);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.chk_credential);
			this.Controls.Add(this.txt_sender);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txt_my_mail_address);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_smtp_server);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "F_Env";
			this.Text = "環境設定";
			this.Load += new System.EventHandler(this.F_Env_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public F_Env()
		{
			InitializeComponent();
		}

		/// <summary>
		/// フォームロード:登録済みのアカウントを表示
		/// </summary>
		private void F_Env_Load(object sender, System.EventArgs e)
		{
			// DBopen returns null when the database cannot be opened; that case is reported and
			// ends the handler before any query runs.
			DB dbf = new DB(Application.StartupPath);
			FbConnection cn = dbf.DBopen();
			if (cn == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			string sql = "SELECT smtp_server,my_mail_address,sender,credential,user_name,pass_word FROM tbl_baseinfo WHERE seq=1;";

			FbTransaction trn = cn.BeginTransaction();

			FbCommand cmd = new FbCommand(sql, cn, trn);
			try
			{
				//データベースからデータリーダーを取得
				FbDataReader dr = cmd.ExecuteReader();
				// Each returned row overwrites the boxes, so the last row read wins. When no row
				// exists, the boxes keep their designed empty state.
				while (dr.Read())
				{
					txt_smtp_server.Text = dr.GetString(0);
					txt_my_mail_address.Text = dr.GetString(1);
					txt_sender.Text = dr.GetString(2);
					// Only a stored 1 checks the box; 0 or any other value leaves it unchecked.
					chk_credential.Checked = (dr.GetInt32(3) == 1);
					txt_user_name.Text = dr.GetString(4);
					txt_pass_word.Text = dr.GetString(5);
				}
				// データリーダーを閉じます。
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
		/// 登録ボタン:seq=1の1行として登録し直す
		/// </summary>
		private void btn_reg_Click(object sender, System.EventArgs e)
		{
			// The server and address must be non-blank after trimming. Sender, user name and
			// password may be empty and are saved as typed, without trimming.
			if (txt_smtp_server.Text.Trim().Equals(""))
			{
				MessageBox.Show("SMTPサーバーが指定されていません。", "エラー");
				return;
			}
			if (txt_my_mail_address.Text.Trim().Equals(""))
			{
				MessageBox.Show("メールアドレスが指定されていません。", "エラー");
				return;
			}
			int credential = 0;
			if (chk_credential.Checked)
				credential = 1;

			DB dbf = new DB(Application.StartupPath);
			FbConnection cn = dbf.DBopen();
			if (cn == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbTransaction trn = cn.BeginTransaction();
			// This deletes every row, not only seq=1, so after the commit the table holds exactly
			// the one row inserted below.
			FbCommand cmd = new FbCommand("DELETE FROM tbl_baseinfo;", cn, trn);
			try
			{
				cmd.ExecuteNonQuery();

				cmd.CommandText = "INSERT INTO tbl_baseinfo (seq,smtp_server,my_mail_address,sender,credential,user_name,pass_word) VALUES(1,@smtp_server,@my_mail_address,@sender,@credential,@user_name,@pass_word);";
				cmd.Parameters.Add("@smtp_server", txt_smtp_server.Text.Trim());
				cmd.Parameters.Add("@my_mail_address", txt_my_mail_address.Text.Trim());
				cmd.Parameters.Add("@sender", txt_sender.Text);
				cmd.Parameters.Add("@credential", credential);
				cmd.Parameters.Add("@user_name", txt_user_name.Text);
				cmd.Parameters.Add("@pass_word", txt_pass_word.Text);
				cmd.ExecuteNonQuery();
				// Commit is reached only when both the delete and the insert succeed. On an error
				// the handler shows the message and closes the connection without committing, and
				// the form stays open.
				trn.Commit();
			}
			catch(Exception ex)
			{
				MessageBox.Show("Data insert Error" + ex.ToString());
				cn.Close();
				cn = null;
				return;
			}
			cn.Close();
			cn = null;
			MessageBox.Show("環境設定が登録されました。");
			Close();
		}
	}
}
