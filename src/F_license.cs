/*
 * Shows four license ID strings, passed in by the caller, in read-only boxes of a topmost window
 * that the close button dismisses.
 */
using System;
using System.Windows.Forms;

namespace AnyMail3
{
	/// <summary>
	/// ライセンス情報を表示します。4つのIDはtbl_distributeに格納されたままを表示します。
	/// </summary>
	public class F_license : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_id1;
		private System.Windows.Forms.TextBox txt_id2;
		private System.Windows.Forms.TextBox txt_id3;
		private System.Windows.Forms.TextBox txt_id4;
		private System.Windows.Forms.Button btn_close;

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txt_id1 = new System.Windows.Forms.TextBox();
			this.txt_id2 = new System.Windows.Forms.TextBox();
			this.txt_id3 = new System.Windows.Forms.TextBox();
			this.txt_id4 = new System.Windows.Forms.TextBox();
			this.btn_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(30, 25);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "ライセンスID";
			// 
			// txt_id1
			// 
			this.txt_id1.Location = new System.Drawing.Point(30, 50);
			this.txt_id1.Name = "txt_id1";
			this.txt_id1.ReadOnly = true;
			this.txt_id1.Size = new System.Drawing.Size(80, 19);
			this.txt_id1.TabIndex = 1;
			// 
			// txt_id2
			// 
			this.txt_id2.Location = new System.Drawing.Point(120, 50);
			this.txt_id2.Name = "txt_id2";
			this.txt_id2.ReadOnly = true;
			this.txt_id2.Size = new System.Drawing.Size(80, 19);
			this.txt_id2.TabIndex = 2;
			// 
			// txt_id3
			// 
			this.txt_id3.Location = new System.Drawing.Point(210, 50);
			this.txt_id3.Name = "txt_id3";
			this.txt_id3.ReadOnly = true;
			this.txt_id3.Size = new System.Drawing.Size(80, 19);
			this.txt_id3.TabIndex = 3;
			// 
			// txt_id4
			// 
			this.txt_id4.Location = new System.Drawing.Point(300, 50);
			this.txt_id4.Name = "txt_id4";
			this.txt_id4.ReadOnly = true;
			this.txt_id4.Size = new System.Drawing.Size(80, 19);
			this.txt_id4.TabIndex = 4;
			// 
			// btn_close
			// 
			this.btn_close.Location = new System.Drawing.Point(160, 90);
			this.btn_close.Name = "btn_close";
			this.btn_close.Size = new System.Drawing.Size(88, 32);
			this.btn_close.TabIndex = 5;
			this.btn_close.Text = "閉じる";
			this.btn_close.UseVisualStyleBackColor = true;
			this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
			// 
			// F_license
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(410, 140);
			this.Controls.Add(this.btn_close);
			this.Controls.Add(this.txt_id4);
			this.Controls.Add(this.txt_id3);
			this.Controls.Add(this.txt_id2);
			this.Controls.Add(this.txt_id1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "F_license";
			this.Text = "ライセンス";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public F_license(string id1, string id2, string id3, string id4)
		{
			InitializeComponent();

			// The values are shown exactly as passed, with no formatting or checking.
			txt_id1.Text = id1;
			txt_id2.Text = id2;
			txt_id3.Text = id3;
			txt_id4.Text = id4;
		}

		private void btn_close_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
