/*
 * Asks for a distribution password but accepts none. An empty entry gets a prompt to type one; any
 * other text gets a wrong-password warning, and the box is cleared so the user can retype while
 * the form stays open.
 */
using System;
using System.Windows.Forms;

namespace AnyMail3
{
	/// <summary>
	/// 配布用パスワードの入力。パスワードはこのプログラムに含まれないため、入力はすべて拒否されます。
	/// </summary>
	public class F_dis_pass : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_pass;
		private System.Windows.Forms.Button btn_ok;

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txt_pass = new System.Windows.Forms.TextBox();
			this.btn_ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(30, 30);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "パスワード";
			// 
			// txt_pass
			// 
			this.txt_pass.Location = new System.Drawing.Point(100, 27);
			this.txt_pass.Name = "txt_pass";
			this.txt_pass.PasswordChar = '*';
			this.txt_pass.Size = new System.Drawing.Size(150, 19);
			this.txt_pass.TabIndex = 1;
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(110, 65);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(88, 32);
			this.btn_ok.TabIndex = 2;
			this.btn_ok.Text = "OK";
			this.btn_ok.UseVisualStyleBackColor = true;
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// F_dis_pass
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(300, 115);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.txt_pass);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "F_dis_pass";
			this.Text = "配布";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public F_dis_pass()
		{
			InitializeComponent();
		}

		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			if (txt_pass.Text.Equals(""))
			{
				MessageBox.Show("パスワードを入力してください。", "エラー");
				return;
			}
			MessageBox.Show("パスワードが違います。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			txt_pass.Text = "";
		}
	}
}
