using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AnyMail3.Tests
{
	/// <summary>The user's steps that several tests share, each through the program's own forms.</summary>
	static class Steps
	{
		public static void Account(bool credential = false, string user = "", string pass = "")
		{
			F_Env env = Ui.Open(new F_Env());
			Ui.Set(env, "txt_smtp_server", "127.0.0.1");
			Ui.Set(env, "txt_my_mail_address", "office@example.jp");
			Ui.Set(env, "txt_sender", "山田商店");
			Ui.Get<CheckBox>(env, "chk_credential").Checked = credential;
			Ui.Set(env, "txt_user_name", user);
			Ui.Set(env, "txt_pass_word", pass);
			Ui.Click(env, "btn_reg");
		}

		/// <summary>Types the recipients (name, address) into 受信者管理 and registers them as a group.</summary>
		public static F_recipmanage Group(string groupno, params string[] recipients)
		{
			F_recipmanage frm = Ui.Open(new F_recipmanage("trial"));
			DataGridView grid = Ui.Get<DataGridView>(frm, "dataGridView1");
			foreach (string r in recipients)
				grid.Rows.Add(r.Split(','));
			Ui.Get<ComboBox>(frm, "cmb_groupno").Text = groupno;
			Ui.Set(frm, "txt_groupname", "顧客");
			Ui.Click(frm, "btn_reg", DialogResult.Yes);
			return frm;
		}

		/// <summary>Makes a message in 送信メッセージ管理 > 新規作成 and returns the manage form.</summary>
		public static F_mess_manage Message(F_mess_manage manage, string subject, string body, params string[] files)
		{
			return Message(manage, subject, body, null, files);
		}

		public static F_mess_manage Message(F_mess_manage manage, string subject, string body, Action<F_mess_edit> more, params string[] files)
		{
			Ui.Click(manage, "btn_new");
			F_mess_edit edit = Application.OpenForms.OfType<F_mess_edit>().Last();
			Ui.Set(edit, "txt_name", subject);
			Ui.Set(edit, "txt_perpose", "案内");
			Ui.Set(edit, "txt_body", body);
			foreach (string f in files)
				Ui.Get<ListBox>(edit, "listBox1").Items.Add(f);
			if (more != null)
				more(edit);
			Ui.Click(edit, "btn_reg");
			Ui.Activate(manage);
			return manage;
		}

		/// <summary>Selects the message in the manage form's list and registers a job for the group.</summary>
		public static void Job(F_mess_manage manage, int groupno, string messno, DateTime? reserve = null)
		{
			Ui.Activate(manage);
			Ui.Get<ComboBox>(manage, "cmb_groupno").SelectedItem = groupno;
			Select(Ui.Get<DataGridView>(manage, "dataGridView1"), messno);
			Ui.Get<CheckBox>(manage, "chk_reserve").Checked = reserve.HasValue;
			if (reserve.HasValue)
				Ui.Get<DateTimePicker>(manage, "dtp_reserve").Value = reserve.Value;
			Ui.Click(manage, "btn_jobreg");
		}

		/// <summary>Clicks the row header of the row whose first cell is the given text, as a user does.</summary>
		public static void Select(DataGridView grid, string first)
		{
			int row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == first).Index;
			System.Drawing.Rectangle header = grid.GetCellDisplayRectangle(-1, row, false);
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, header.X + header.Width / 2, header.Y + header.Height / 2, 0);
			foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
				typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { click });
			Ui.Pump();
		}

		public static string Cell(DataGridView grid, int row, int col)
		{
			return (string)grid.Rows[row].Cells[col].Value;
		}
	}

	/// <summary>
	/// The SMTP stand-in of stubs/smtp, started for one test with its own mail folder. Its self-signed
	/// certificate is accepted in this process while it runs.
	/// </summary>
	sealed class SmtpStub : IDisposable
	{
		readonly Process node;
		public readonly string MailDir = Path.Combine(Path.GetTempPath(), "anymail3-mails-" + Guid.NewGuid().ToString("N"));

		public SmtpStub(string user = null, string pass = null)
		{
			string dir = Ui.Dir;
			while (!File.Exists(Path.Combine(dir, "stubs", "smtp", "server.js")))
				dir = Path.GetDirectoryName(dir);
			ProcessStartInfo psi = new ProcessStartInfo("node", "\"" + Path.Combine(dir, "stubs", "smtp", "server.js") + "\" \"" + MailDir + "\"" + (user == null ? "" : " " + user + " " + pass));
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			node = Process.Start(psi);
			while (!node.StandardOutput.ReadLine().Contains(":587")) { }
			System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate { return true; };
		}

		public string[] Mails()
		{
			return Directory.GetFiles(MailDir).OrderBy(f => f).Select(f => File.ReadAllText(f, System.Text.Encoding.GetEncoding("iso-2022-jp"))).ToArray();
		}

		public void Dispose()
		{
			System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
			node.Kill();
			node.WaitForExit();
		}
	}
}
