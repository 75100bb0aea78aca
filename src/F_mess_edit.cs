/*
 * A Windows Forms editor for mail messages stored in a Firebird database, opened in one of two
 * modes. On load it fills the signature list from tbl_sign, then either numbers a new message as
 * the highest stored seq plus one or, in "corr" mode, reads that message's fields and attachment
 * paths. Attachment paths come from files dropped on the list box, and the signature button
 * appends a stored signature to the body. The register button writes the message row by INSERT or
 * UPDATE according to the mode, replaces its attachment rows, then brings the calling form forward
 * and closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace AnyMail3
{
	public class F_mess_edit : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_name;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txt_datetime;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txt_perpose;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txt_body;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rb_html;
		private System.Windows.Forms.RadioButton rb_text;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chk_insertword;
		private System.Windows.Forms.TextBox txt_keyword;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton rb_low;
		private System.Windows.Forms.RadioButton rb_middle;
		private System.Windows.Forms.RadioButton rb_high;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button btn_signe_add;
		private System.Windows.Forms.ComboBox cmb_signe;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txt_messNO;
		private System.Windows.Forms.Button btn_reg;

		/// <summary>
		/// Mode passed by the caller; only "new" and "corr" are acted on in load and register.
		/// </summary>
		string etype;
		/// <summary>
		/// Message number to edit in "corr" mode; load uses it for both the message and the
		/// attachment queries.
		/// </summary>
		string messno;
		/// <summary>
		/// Form activated once a save succeeds, just before this editor closes.
		/// </summary>
		Form manage;
		/// <summary>
		/// Filled during load and read by the signature button, which looks up contents by the name
		/// chosen in the combo box.
		/// </summary>
		Hashtable signtbl;		//署名情報

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(F_mess_edit));
			this.label1 = new System.Windows.Forms.Label();
			this.txt_name = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_datetime = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_perpose = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txt_body = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rb_html = new System.Windows.Forms.RadioButton();
			this.rb_text = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txt_keyword = new System.Windows.Forms.TextBox();
			this.chk_insertword = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rb_low = new System.Windows.Forms.RadioButton();
			this.rb_middle = new System.Windows.Forms.RadioButton();
			this.rb_high = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btn_signe_add = new System.Windows.Forms.Button();
			this.cmb_signe = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txt_messNO = new System.Windows.Forms.TextBox();
			this.btn_reg = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(50, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "名称";
			// 
			// txt_name
			// 
			this.txt_name.Location = new System.Drawing.Point(99, 50);
			this.txt_name.Name = "txt_name";
			this.txt_name.Size = new System.Drawing.Size(446, 19);
			this.txt_name.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(589, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "作成日時";
			// 
			// txt_datetime
			// 
			this.txt_datetime.Location = new System.Drawing.Point(667, 52);
			this.txt_datetime.Name = "txt_datetime";
			this.txt_datetime.ReadOnly = true;
			this.txt_datetime.Size = new System.Drawing.Size(131, 19);
			this.txt_datetime.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(50, 77);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "目的";
			// 
			// txt_perpose
			// 
			this.txt_perpose.Location = new System.Drawing.Point(99, 77);
			this.txt_perpose.Name = "txt_perpose";
			this.txt_perpose.Size = new System.Drawing.Size(699, 19);
			this.txt_perpose.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(50, 166);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "内容";
			// 
			// txt_body
			// 
			this.txt_body.Location = new System.Drawing.Point(99, 177);
			this.txt_body.Multiline = true;
			this.txt_body.Name = "txt_body";
			this.txt_body.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txt_body.Size = new System.Drawing.Size(742, 280);
			this.txt_body.TabIndex = 7;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.LightSkyBlue;
			this.groupBox1.Controls.Add(this.rb_html);
			this.groupBox1.Controls.Add(this.rb_text);
			this.groupBox1.Location = new System.Drawing.Point(102, 113);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(163, 47);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "形式";
			// 
			// rb_html
			// 
			this.rb_html.AutoSize = true;
			this.rb_html.Location = new System.Drawing.Point(78, 18);
			this.rb_html.Name = "rb_html";
			this.rb_html.Size = new System.Drawing.Size(45, 16);
			this.rb_html.TabIndex = 1;
			this.rb_html.TabStop = true;
			this.rb_html.Text = "html";
			this.rb_html.UseVisualStyleBackColor = true;
			// 
			// rb_text
			// 
			this.rb_text.AutoSize = true;
			this.rb_text.Checked = true;
			this.rb_text.Location = new System.Drawing.Point(14, 19);
			this.rb_text.Name = "rb_text";
			this.rb_text.Size = new System.Drawing.Size(43, 16);
			this.rb_text.TabIndex = 0;
			this.rb_text.TabStop = true;
			this.rb_text.Text = "text";
			this.rb_text.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.LightSkyBlue;
			this.groupBox2.Controls.Add(this.txt_keyword);
            this.groupBox2.Controls.Add(this.chk_insertword);
			this.groupBox2.Location = new System.Drawing.Point(284, 113);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(159, 47);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "差込機能";
			// 
			// txt_keyword
			// 
			this.txt_keyword.Location = new System.Drawing.Point(69, 12);
			this.txt_keyword.Name = "txt_keyword";
			this.txt_keyword.Size = new System.Drawing.Size(72, 19);
			this.txt_keyword.TabIndex = 1;
			this.txt_keyword.Text = "$$$$";
			// 
			// chk_insertword
			// 
			this.chk_insertword.AutoSize = true;
			this.chk_insertword.Checked = true;
			this.chk_insertword.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chk_insertword.Location = new System.Drawing.Point(15, 15);
			this.chk_insertword.Name = "chk_insertword";
			this.chk_insertword.Size = new System.Drawing.Size(48, 16);
			this.chk_insertword.TabIndex = 0;
			this.chk_insertword.Text = "使用";
			this.chk_insertword.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.LightSkyBlue;
			this.groupBox3.Controls.Add(this.rb_low);
			this.groupBox3.Controls.Add(this.rb_middle);
			this.groupBox3.Controls.Add(this.rb_high);
			this.groupBox3.Location = new System.Drawing.Point(461, 118);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(170, 47);
			this.groupBox3.TabIndex = 10;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "重要度";
			// 
			// rb_low
			// 
			this.rb_low.AutoSize = true;
			this.rb_low.Location = new System.Drawing.Point(120, 18);
			this.rb_low.Name = "rb_low";
			this.rb_low.Size = new System.Drawing.Size(35, 16);
			this.rb_low.TabIndex = 2;
			this.rb_low.Text = "低";
			this.rb_low.UseVisualStyleBackColor = true;
			// 
			// rb_middle
			// 
			this.rb_middle.AutoSize = true;
			this.rb_middle.Checked = true;
			this.rb_middle.Location = new System.Drawing.Point(68, 18);
			this.rb_middle.Name = "rb_middle";
			this.rb_middle.Size = new System.Drawing.Size(35, 16);
			this.rb_middle.TabIndex = 1;
			this.rb_middle.TabStop = true;
			this.rb_middle.Text = "中";
			this.rb_middle.UseVisualStyleBackColor = true;
			// 
			// rb_high
			// 
			this.rb_high.AutoSize = true;
			this.rb_high.Location = new System.Drawing.Point(21, 17);
			this.rb_high.Name = "rb_high";
			this.rb_high.Size = new System.Drawing.Size(35, 16);
			this.rb_high.TabIndex = 0;
			this.rb_high.Text = "高";
			this.rb_high.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.LightSkyBlue;
			this.groupBox4.Controls.Add(this.btn_signe_add);
			this.groupBox4.Controls.Add(this.cmb_signe);
			this.groupBox4.Location = new System.Drawing.Point(649, 119);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(175, 47);
			this.groupBox4.TabIndex = 11;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "署名";
			// 
			// btn_signe_add
			// 
			this.btn_signe_add.Location = new System.Drawing.Point(118, 15);
			this.btn_signe_add.Name = "btn_signe_add";
			this.btn_signe_add.Size = new System.Drawing.Size(45, 25);
			this.btn_signe_add.TabIndex = 1;
			this.btn_signe_add.Text = "挿入";
			this.btn_signe_add.UseVisualStyleBackColor = true;
			this.btn_signe_add.Click += new System.EventHandler(this.btn_signe_add_Click);
			// 
			// cmb_signe
			// 
			this.cmb_signe.FormattingEnabled = true;
			this.cmb_signe.Location = new System.Drawing.Point(13, 15);
			this.cmb_signe.Name = "cmb_signe";
			this.cmb_signe.Size = new System.Drawing.Size(95, 20);
			this.cmb_signe.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(876, 133);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(196, 12);
			this.label5.TabIndex = 12;
			this.label5.Text = "添付ファイル(ドラッグ&&ドロップしてください)";
			// 
			// listBox1
			// 
			this.listBox1.AllowDrop = true;
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(878, 160);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(256, 184);
			this.listBox1.TabIndex = 13;
			this.listBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBox1_DragDrop);
			this.listBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listBox1_DragEnter);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(849, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(66, 12);
			this.label6.TabIndex = 14;
			this.label6.Text = "メッセージNO";
			// 
			// txt_messNO
			// 
			this.txt_messNO.BackColor = System.Drawing.Color.LightSkyBlue;
			this.txt_messNO.Location = new System.Drawing.Point(948, 58);
			this.txt_messNO.Name = "txt_messNO";
			this.txt_messNO.ReadOnly = true;
			this.txt_messNO.Size = new System.Drawing.Size(106, 19);
			this.txt_messNO.TabIndex = 15;
			// 
			// btn_reg
			// 
			this.btn_reg.Location = new System.Drawing.Point(905, 430);
			this.btn_reg.Name = "btn_reg";
			this.btn_reg.Size = new System.Drawing.Size(88, 32);
			this.btn_reg.TabIndex = 16;
			this.btn_reg.Text = "登録";
			this.btn_reg.UseVisualStyleBackColor = true;
			this.btn_reg.Click += new System.EventHandler(this.btn_reg_Click);
			// 
			// F_mess_edit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1034, 510);
			this.Controls.Add(this.btn_reg);
			this.Controls.Add(this.txt_messNO);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txt_body);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txt_perpose);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txt_datetime);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_name);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "F_mess_edit";
			this.Text = "メッセージ編集";
			this.Load += new System.EventHandler(this.F_mess_edit_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Only stores its arguments; all database reads wait for the Load event, when the mode is
		/// known.
		/// </summary>
		public F_mess_edit(string type,string no,Form pform)
		{
			InitializeComponent();

			etype=type;
			messno=no;
			manage=pform;
		}

		/// <summary>
		/// フォームロード
		/// </summary>
		private void F_mess_edit_Load(object sender, System.EventArgs e)
		{
			signtbl=new Hashtable();
			DB mydb=new DB(Application.StartupPath);
			if(mydb==null){
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection myConnection=mydb.DBopen();
			string sqltxt="SELECT name,contents FROM tbl_sign;";

			FbTransaction tr;
			tr=myConnection.BeginTransaction();		// 明示的なトランザクションを必要とする場合
			FbCommand myCommand = new FbCommand( sqltxt, myConnection, tr );
			FbDataReader myReader;
			string name,contents;
			try{
				myReader = myCommand.ExecuteReader();
				while (myReader.Read()){
					name=myReader.GetString(0);
					contents=myReader.GetString(1);
					// Hashtable.Add throws on a repeated name, so a duplicate signature name stops
					// the loop at that row; the catch shows the error and the remaining signatures
					// are not listed.
					signtbl.Add(name,contents);
					cmb_signe.Items.Add(name);
				}
				myReader.Close();
			}catch(Exception ee){
				MessageBox.Show("Data read Error"+ee.ToString());
			}
			myConnection.Close();
			myConnection=null;

			// A new message gets the current time and a proposed number shown read-only; nothing
			// is written until register.
			if(etype.Equals("new")){
				//日時セット
				txt_datetime.Text=DateTime.Now.ToString();

				//メッセージ番号セット
				int mess_seq=0;
				mydb=new DB(Application.StartupPath);
				if(mydb==null){
					MessageBox.Show("data base open error");
					return;
				}
				myConnection=mydb.DBopen();
				sqltxt="SELECT MAX(seq) AS maxseq FROM tbl_message;";
				tr=myConnection.BeginTransaction();
				myCommand = new FbCommand( sqltxt, myConnection, tr );
				int intdata=0;
				try{
					myReader = myCommand.ExecuteReader();
					while (myReader.Read()){
						object o=myReader.GetValue(0);
						// An empty table makes MAX return NULL, so numbering starts from 0 and the
						// first message gets 1.
						if(o==System.DBNull.Value){
							mess_seq=0;
						}else{
							mess_seq=(int)o;
						}
					}
					myReader.Close();
				}catch(Exception ee){
					MessageBox.Show("Data read Error"+ee.ToString());
				}
				Console.WriteLine("read seq:"+intdata);
				myConnection.Close();
				myConnection=null;
				// The number is the largest seq plus one, for example a stored maximum of 41 gives
				// 42; it is computed at load, so it is what register later writes as seq.
				mess_seq++;
				txt_messNO.Text=mess_seq.ToString();
			}

			if(etype.Equals("corr")){
				txt_messNO.Text=messno;

				mydb=new DB(Application.StartupPath);
				if(mydb==null){
					MessageBox.Show("data base open error");
					return;
				}
				myConnection=mydb.DBopen();
				// Values are read by position, so the order of the columns in this SELECT must
				// match the indexes 0 to 7 below.
				sqltxt="SELECT subject,makeday,body,object,insertflg,keyword,htmlflg,priority FROM tbl_message WHERE seq=@seq;";

				tr=myConnection.BeginTransaction();		// 明示的なトランザクションを必要とする場合
				myCommand = new FbCommand( sqltxt, myConnection, tr );
				myCommand.Parameters.Add("@seq",messno);

				try{
					myReader = myCommand.ExecuteReader();
					while (myReader.Read()){
						string subject=myReader.GetString(0);
						string makeday=myReader.GetString(1);
						string body=myReader.GetString(2);
						string obj=myReader.GetString(3);
						int insertflg=myReader.GetInt32(4);
						string keyword=myReader.GetString(5);
						int htmlflg=myReader.GetInt32(6);
						string priority=myReader.GetString(7);

						txt_name.Text=subject;
						txt_datetime.Text=makeday;
						txt_body.Text=body;
						txt_perpose.Text=obj;
						txt_keyword.Text=keyword;
						// The insert box shows the stored flag; the other flags are applied only when
						// set to 1, and the designer defaults (text format, middle priority) stay otherwise.
						chk_insertword.Checked=(insertflg==1);
						if(htmlflg==1){
							rb_html.Checked=true;
						}
						if(priority.Equals("Low")){
							rb_low.Checked=true;
						}
						if(priority.Equals("High")){
							rb_high.Checked=true;
						}
					}
					myReader.Close();
				}catch(Exception ee){
					MessageBox.Show("Data read Error"+ee.ToString());
				}

				//添付ファイルリストをアップする
				sqltxt="SELECT attachmentfile FROM tbl_attachment WHERE messageno=@messageno;";
				// The attachment query reuses the connection and transaction opened for the
				// message query above.
				myCommand = new FbCommand( sqltxt, myConnection, tr );
				myCommand.Parameters.Add("@messageno",messno);

				try{
					myReader = myCommand.ExecuteReader();
					while (myReader.Read()){
						string filename=myReader.GetString(0);
						listBox1.Items.Add(filename);
					}
					myReader.Close();
				}catch(Exception ee){
					MessageBox.Show("Data read Error"+ee.ToString());
				}

				myConnection.Close();
				myConnection=null;
			}
		}
		/// <summary>
		/// 添付ファイルドラックエンター
		/// </summary>
		private void listBox1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only drops that carry file paths get a drop effect; anything else shows as not
			// droppable.
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.All;
			else
				e.Effect = DragDropEffects.None;
		}
		/// <summary>
		/// 添付ファイルドラックドロップ処理
		/// </summary>
		private void listBox1_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Every dropped path is appended as is; dropping the same file twice lists it twice,
			// and register then stores two rows.
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);

			for(int i = 0;i < files.Length;i++){
				listBox1.Items.Add(files[i]);
			}
		}
		/// <summary>
		/// 登録ボタンのクリック処理
		/// </summary>
		private void btn_reg_Click(object sender, System.EventArgs e)
		{
			string subject=txt_name.Text;
			string perpose=txt_perpose.Text;
			string datetime=txt_datetime.Text;
			string body=txt_body.Text;
			string mesno=txt_messNO.Text;
			int inswordyn=0;
			if(chk_insertword.Checked){
				inswordyn=1;
			}
			string insertword=txt_keyword.Text;
			int htmlyn=0;
			if(rb_html.Checked){
				htmlyn=1;
			}
			// The three priority buttons share one group box, so at most one is checked; with
			// neither high nor low checked the value stays "Normal".
			string priority="Normal";
			if(rb_high.Checked){
				priority="High";
			}
			if(rb_low.Checked){
				priority="Low";
			}

			DB mydb=new DB(Application.StartupPath);
			if(mydb==null){
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection myConnection=mydb.DBopen();
			FbCommand myCommand = myConnection.CreateCommand();
			string sqltxt="";

			// The mode picks the statement, but both use the same nine parameters, so the Add
			// calls below serve either one.
			if(etype.Equals("new")){
				sqltxt="INSERT INTO tbl_message (seq,subject,makeday,body,object,insertflg,keyword,htmlflg,priority) VALUES("
					+"@seq,@subject,@makeday,@body,@object,@insertflg,@keyword,@htmlflg,@priority);";
			}
			if(etype.Equals("corr")){
				sqltxt="UPDATE tbl_message SET subject=@subject,makeday=@makeday,body=@body"
					+",object=@object,insertflg=@insertflg,keyword=@keyword,htmlflg=@htmlflg,priority=@priority"
					+" WHERE seq=@seq;";
			}

			myCommand.CommandText = sqltxt;
			// In "corr" mode this is the number passed by the caller; in "new" mode it is the one
			// computed at load.
			myCommand.Parameters.Add("@seq",mesno);
			myCommand.Parameters.Add("@subject",subject);
			myCommand.Parameters.Add("@makeday",datetime);
			myCommand.Parameters.Add("@body",body);
			myCommand.Parameters.Add("@object",perpose);
			myCommand.Parameters.Add("@insertflg",inswordyn);
			myCommand.Parameters.Add("@keyword",insertword);
			myCommand.Parameters.Add("@htmlflg",htmlyn);
			myCommand.Parameters.Add("@priority",priority);
			try{
				int iii=myCommand.ExecuteNonQuery();
			}catch(Exception ee){
				// On failure the connection is closed and the form stays open with its contents,
				// so the user can try again.
				MessageBox.Show("Data insert Error "+ee.ToString());
				myConnection.Close();
				myConnection=null;
				return;
			}

			// A corrected message drops its stored attachment rows first, so the list, which was
			// loaded from tbl_attachment, is inserted once.
			if(etype.Equals("corr")){
				// The command object is reused, so its parameters are cleared before each new
				// statement; otherwise the nine message parameters would stay attached.
				myCommand.CommandText = "DELETE FROM tbl_attachment WHERE messageno=@messageno;";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add("@messageno",mesno);
				try{
					myCommand.ExecuteNonQuery();
				}catch(Exception ee){
					MessageBox.Show("Data delete Error "+ee.ToString());
					myConnection.Close();
					myConnection=null;
					return;
				}
			}
			if(listBox1.Items.Count>0){
				for(int i=0; i<listBox1.Items.Count; i++){
					string filename=(string)listBox1.Items[i];

					// GEN_ID(ATTACH, 1) advances the database generator once per row to give each
					// attachment its own seq, so the key is never taken from the form.
					sqltxt="INSERT INTO tbl_attachment (seq,messageno,attachmentfile) VALUES( GEN_ID(ATTACH, 1),"
						+"@messageno,@attachmentfile);";
					myCommand.CommandText = sqltxt;
					myCommand.Parameters.Clear();
					myCommand.Parameters.Add("@messageno",mesno);
					myCommand.Parameters.Add("@attachmentfile",filename);
					try{
						int iii=myCommand.ExecuteNonQuery();
					}catch(Exception ee){
						// An insert that fails stops the loop, so rows already written for earlier
						// list items remain.
						MessageBox.Show("Data insert Error "+ee.ToString());
						myConnection.Close();
						myConnection=null;
						return;
					}
				}
			}

			myConnection.Close();
			myConnection=null;
			MessageBox.Show("メールメッセージが登録されました。メッセージNOを記録しておいてください。");

			// Brings the calling form forward before this editor closes itself.
			manage.Activate();

			Close();
		}
		/// <summary>
		/// 署名挿入ボタンのクリック処理
		/// </summary>
		private void btn_signe_add_Click(object sender, System.EventArgs e)
		{
			string signename=cmb_signe.Text.Trim();
			// An empty or blank selection inserts nothing.
			if(signename.Equals("")){
				return;
			}
			// A name typed into the combo box that is not in the table gives null, and appending
			// null to the body adds nothing.
			string contents=(string)signtbl[signename];
			txt_body.Text+=contents;
		}
	}
}
