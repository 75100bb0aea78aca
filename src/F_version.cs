/*
 * Shows a version and a release date, both passed in by the caller, as prefixed label text in a
 * fixed window with a close button.
 */
using System;
using System.Windows.Forms;

namespace AnyMail3
{
	/// <summary>
	/// バージョン情報を表示します。
	/// </summary>
	public class F_version : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_version;
		private System.Windows.Forms.Label lbl_release;
		private System.Windows.Forms.Button btn_close;

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.lbl_version = new System.Windows.Forms.Label();
			this.lbl_release = new System.Windows.Forms.Label();
			this.btn_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_version
			// 
			this.lbl_version.AutoSize = true;
			this.lbl_version.Location = new System.Drawing.Point(40, 30);
			this.lbl_version.Name = "lbl_version";
			this.lbl_version.TabIndex = 0;
			// 
			// lbl_release
			// 
			this.lbl_release.AutoSize = true;
			this.lbl_release.Location = new System.Drawing.Point(40, 60);
			this.lbl_release.Name = "lbl_release";
			this.lbl_release.TabIndex = 1;
			// 
			// btn_close
			// 
			this.btn_close.Location = new System.Drawing.Point(100, 100);
			this.btn_close.Name = "btn_close";
			this.btn_close.Size = new System.Drawing.Size(88, 32);
			this.btn_close.TabIndex = 2;
			this.btn_close.Text = "閉じる";
			this.btn_close.UseVisualStyleBackColor = true;
			this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
			// 
			// F_version
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(288, 150);
			this.Controls.Add(this.btn_close);
			this.Controls.Add(this.lbl_release);
			this.Controls.Add(this.lbl_version);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "F_version";
			this.Text = "バージョン";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public F_version(string version, string release)
		{
			InitializeComponent();

			// The labels have no design-time text, so they stay blank until these lines set them.
			lbl_version.Text = "バージョン " + version;
			lbl_release.Text = "リリース日 " + release;
		}

		private void btn_close_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
