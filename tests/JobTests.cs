/*
 * Drives the real forms end to end through the Ui and Steps helpers, one fact per user job. The
 * jobs covered are startup, account, recipients, messages, jobs, sending to an SMTP stub,
 * deleting, table reset, distribution, export and import, help and version. Each test gets a fresh
 * database, so no fact depends on another's rows or generator values. Tests open main first and
 * reach other forms through its menus, its buttons or direct construction. They then check the
 * controls and the tables through Ui.Query, whose rows come back as column values joined by a
 * vertical bar.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace AnyMail3.Tests
{
	/// <summary>One test for each of the program's jobs, run as its user does.</summary>
	public class JobTests
	{
		public JobTests()
		{
			// xUnit builds a new instance for each fact, so this reset runs before every test.
			Ui.FreshDb();
		}

		/// <summary>
		/// Clicks a main-menu item by control name, then pumps pending messages so the form it
		/// opens is in Application.OpenForms before the caller looks it up.
		/// </summary>
		static void Menu(main m, string item)
		{
			Ui.Get<ToolStripMenuItem>(m, item).PerformClick();
			Ui.Pump();
		}

		[Fact]
		public void Start_opens_in_trial_mode_with_the_licence_form_and_the_clock()
		{
			main m = Ui.Open(new main());

			Form licence = Application.OpenForms.OfType<F_license>().Single();
			// The four read-only boxes are joined with spaces and compared with the ID values
			// stored for the license.
			Assert.Equal("pepgpmwe pebepeue zeueaede kepezepe",
				string.Join(" ", new[] { "txt_id1", "txt_id2", "txt_id3", "txt_id4" }.Select(t => Ui.Get<TextBox>(licence, t).Text)));
			Assert.False(Ui.Get<ToolStripMenuItem>(m, "ライセンス更新LToolStripMenuItem").Enabled);
			// The clock box is filled over time, so the test waits until it is non-empty instead
			// of checking once.
			Assert.True(Ui.Until(() => Ui.Get<TextBox>(m, "txt_today").Text != ""));
		}

		[Fact]
		public void Account_is_saved_as_row_1_shown_again_and_found_by_start()
		{
			main m = Ui.Open(new main());
			Menu(m, "環境設定ToolStripMenuItem");
			Assert.Single(Application.OpenForms.OfType<F_Env>());
			// Fills and registers the open F_Env form; the query below shows the fixed server,
			// address and sender it enters.
			Steps.Account(true, "user", "secret");

			Assert.Equal(new[] { "1|127.0.0.1|office@example.jp|山田商店|1|user|secret" },
				Ui.Query("SELECT seq,smtp_server,my_mail_address,sender,credential,user_name,pass_word FROM tbl_baseinfo"));
			F_Env env = Ui.Open(new F_Env());
			Assert.Equal("127.0.0.1", Ui.Get<TextBox>(env, "txt_smtp_server").Text);
			Assert.Equal("山田商店", Ui.Get<TextBox>(env, "txt_sender").Text);
			Assert.True(Ui.Get<CheckBox>(env, "chk_credential").Checked);
			Assert.Equal("secret", Ui.Get<TextBox>(env, "txt_pass_word").Text);
			env.Close();
			// Ui.Click returns the texts of any message boxes shown; none means start found the
			// account and changed state.
			Assert.Empty(Ui.Click(m, "btn_start"));
			Assert.Equal("運用中", Ui.Get<TextBox>(m, "txt_state").Text);
			Ui.Click(m, "btn_stop");
			Assert.Equal("停止中", Ui.Get<TextBox>(m, "txt_state").Text);
		}

		[Fact]
		public void Recipients_read_from_csv_are_registered_as_a_group_and_shown_again()
		{
			string csv = Path.Combine(Path.GetTempPath(), "recipients.csv");
			// The file is written in Shift_JIS, with one name,address pair per line.
			File.WriteAllText(csv, "佐藤,sato@example.jp\r\n鈴木,suzuki@example.jp\r\n", Encoding.GetEncoding("shift_jis"));
			main m = Ui.Open(new main());
			Menu(m, "受信者管理ToolStripMenuItem");
			F_recipmanage frm = Application.OpenForms.OfType<F_recipmanage>().Single();

			Ui.Click(frm, "btn_csvread", csv);
			Ui.Get<ComboBox>(frm, "cmb_groupno").Text = "1";
			// A 600-character group name makes the insert fail. The next query shows that no
			// recipient row was left behind by the failed registration.
			Ui.Set(frm, "txt_groupname", new string('客', 600));
			Assert.StartsWith("Data insert Error", Assert.Single(Ui.Click(frm, "btn_reg")));
			Assert.Empty(Ui.Query("SELECT name FROM tbl_recipient"));
			Ui.Set(frm, "txt_groupname", "顧客");
			Ui.Click(frm, "btn_reg");

			Assert.Equal(new[] { "1|顧客|2" }, Ui.Query("SELECT seq,name,cnt FROM tbl_recip_group"));
			Assert.Equal(new[] { "sato@example.jp|佐藤|1", "suzuki@example.jp|鈴木|1" }, Ui.Query("SELECT mail_address,name,groupno FROM tbl_recipient ORDER BY mail_address"));
			// A separately constructed form must read the saved group back from the database
			// rather than from the first form's controls.
			F_recipmanage again = Ui.Open(new F_recipmanage("trial"));
			Ui.Get<ComboBox>(again, "cmb_groupno").SelectedIndex = 0;
			Assert.Equal("顧客", Ui.Get<TextBox>(again, "txt_groupname").Text);
			Assert.Equal("佐藤", Steps.Cell(Ui.Get<DataGridView>(again, "dataGridView1"), 0, 0));
		}

		[Fact]
		public void Messages_are_made_corrected_with_a_signature_and_deleted_with_their_attachments()
		{
			string file = Path.Combine(Path.GetTempPath(), "price.txt");
			File.WriteAllText(file, "price");
			// The signature row is inserted directly so the edit form can offer it by name.
			Ui.Exec("INSERT INTO tbl_sign (seq,name,contents) VALUES(1,'店','-- 山田商店')");
			main m = Ui.Open(new main());
			Menu(m, "送信メッセージ管理ToolStripMenuItem");
			F_mess_manage manage = Application.OpenForms.OfType<F_mess_manage>().Single();
			Steps.Message(manage, "一通目", "本文1", file);
			// The second message is saved with name insertion switched off; the last block checks
			// that this survives a reopen and save as insertflg 0.
			Steps.Message(manage, "二通目", "本文2", e => Ui.Get<CheckBox>(e, "chk_insertword").Checked = false);
			DataGridView grid = Ui.Get<DataGridView>(manage, "dataGridView1");
			Assert.Equal("一通目 二通目", Steps.Cell(grid, 0, 1) + " " + Steps.Cell(grid, 1, 1));

			Steps.Select(grid, "1");
			Ui.Click(manage, "btn_corr");
			F_mess_edit edit = Application.OpenForms.OfType<F_mess_edit>().Last();
			Assert.Equal("本文1", Ui.Get<TextBox>(edit, "txt_body").Text);
			Assert.Equal(file, Ui.Get<ListBox>(edit, "listBox1").Items[0]);
			Assert.True(Ui.Get<CheckBox>(edit, "chk_insertword").Checked);
			Ui.Set(edit, "txt_name", "一通目改");
			Ui.Get<ComboBox>(edit, "cmb_signe").Text = "店";
			Ui.Click(edit, "btn_signe_add");
			Ui.Click(edit, "btn_reg");
			// Adding the signature appends its contents directly after the body text with no
			// separator, as the expected body shows.
			Assert.Equal(new[] { "一通目改|本文1-- 山田商店" }, Ui.Query("SELECT subject,body FROM tbl_message WHERE seq=1"));
			Assert.Equal(new[] { "1|" + file }, Ui.Query("SELECT messageno,attachmentfile FROM tbl_attachment"));
			Assert.Equal("一通目改", Steps.Cell(grid, 0, 1));

			Steps.Select(grid, "1");
			// OK answers the delete confirmation. Message 1's attachment row goes with it, and
			// only message 2 remains.
			Ui.Click(manage, "btn_del", DialogResult.OK);
			Assert.Equal(new[] { "2" }, Ui.Query("SELECT seq FROM tbl_message"));
			Assert.Empty(Ui.Query("SELECT seq FROM tbl_attachment"));
			Assert.Equal(1, grid.Rows.Count);

			Steps.Select(grid, "2");
			Ui.Click(manage, "btn_corr");
			edit = Application.OpenForms.OfType<F_mess_edit>().Last();
			Assert.False(Ui.Get<CheckBox>(edit, "chk_insertword").Checked);
			Ui.Click(edit, "btn_reg");
			Assert.Equal(new[] { "2|0" }, Ui.Query("SELECT seq,insertflg FROM tbl_message"));
		}

		[Fact]
		public void A_new_job_appears_in_the_main_list_now_or_reserved()
		{
			main m = Ui.Open(new main());
			Steps.Group("1", "佐藤,sato@example.jp");
			Ui.Click(m, "btn_JobNew");
			F_mess_manage manage = Application.OpenForms.OfType<F_mess_manage>().Single();
			Steps.Message(manage, "一通目", "本文");
			Steps.Job(manage, 1, "1");
			// The second job is reserved. The main list shows it as あり with the picker time,
			// against なし and an empty time for the first job.
			Steps.Job(manage, 1, "1", new DateTime(2030, 1, 2, 3, 4, 5));
			Ui.Activate(m);

			DataGridView jobs = Ui.Get<DataGridView>(m, "dataGridView1");
			// Columns 0, 1, 2, 3, 7 and 8 are checked. The trailing space in the first row comes
			// from its empty reservation time being joined last.
			Assert.Equal("1 1 1 未 なし ", string.Join(" ", new[] { 0, 1, 2, 3, 7, 8 }.Select(c => Steps.Cell(jobs, 0, c))));
			Assert.Equal("2 1 1 未 あり 2030/01/02 03:04:05", string.Join(" ", new[] { 0, 1, 2, 3, 7, 8 }.Select(c => Steps.Cell(jobs, 1, c))));
		}

		[Fact]
		public void Running_sends_each_pending_job_to_its_group_with_names_inserted()
		{
			string file = Path.Combine(Path.GetTempPath(), "案内.txt");
			File.WriteAllText(file, "attached-content");
			// The stub collects the mails sent during the block for the checks below.
			using (SmtpStub smtp = new SmtpStub())
			{
				main m = Ui.Open(new main());
				Steps.Account();
				Steps.Group("1", "佐藤,sato@example.jp", "鈴木,suzuki@example.jp", "高橋,takahashi@example.jp");
				F_mess_manage manage = Ui.Open(new F_mess_manage(m));
				// The body carries the $$$$ keyword, which sending replaces with each recipient's
				// name, as the 佐藤様 check shows.
				Steps.Message(manage, "お知らせ", "$$$$様 こんにちは", file);
				Steps.Job(manage, 1, "1");
				manage.Close();
				DataGridView jobs = Ui.Get<DataGridView>(m, "dataGridView1");
				Assert.Equal("未", Steps.Cell(jobs, 0, 3));

				Ui.Click(m, "btn_start");
				// Sending finishes after the click returns, so the test polls until the status
				// cell becomes 済.
				Assert.True(Ui.Until(() => Steps.Cell(jobs, 0, 3) == "済"));

				// Column 6 holds the send count: 3, one for each recipient.
				Assert.Equal("3", Steps.Cell(jobs, 0, 6));
				Assert.Equal(new[] { "1|済|3" }, Ui.Query("SELECT jobno,terminate,sendcount FROM tbl_job"));
				string[] mails = smtp.Mails();
				Assert.Equal(3, mails.Length);
				Assert.Contains(mails, x => x.Contains("To: sato@example.jp") && x.Contains("佐藤様 こんにちは"));
				Assert.Contains(mails, x => x.Contains("To: takahashi@example.jp") && x.Contains("高橋様 こんにちは"));
				foreach (string mail in mails)
					Assert.Single(Regex.Matches(mail, "content-disposition: attachment", RegexOptions.IgnoreCase));
			}
		}

		[Fact]
		public void Selected_job_rows_are_deleted()
		{
			// Two finished jobs are inserted directly and take job numbers 1 and 2 from the
			// freshly reset generator.
			Ui.Exec("INSERT INTO tbl_job (jobno,accountno,groupno,messageno,terminate,starttime,endtime,sendcount,reserve,reservetime) VALUES(GEN_ID(JOBNO,1),1,1,1,'済','','',0,0,'')");
			Ui.Exec("INSERT INTO tbl_job (jobno,accountno,groupno,messageno,terminate,starttime,endtime,sendcount,reserve,reservetime) VALUES(GEN_ID(JOBNO,1),1,1,1,'済','','',0,0,'')");
			main m = Ui.Open(new main());
			DataGridView jobs = Ui.Get<DataGridView>(m, "dataGridView1");
			Steps.Select(jobs, "1");

			Ui.Click(m, "btn_delete");

			Assert.Equal(new[] { "2" }, Ui.Query("SELECT jobno FROM tbl_job"));
			Assert.Equal("2", Steps.Cell(jobs, 0, 0));
		}

		[Fact]
		public void DB_init_recreates_the_chosen_table_and_its_generator()
		{
			Ui.Exec("INSERT INTO tbl_attachment (seq,messageno,attachmentfile) VALUES(GEN_ID(ATTACH,1),1,'a.txt')");
			main m = Ui.Open(new main());
			Menu(m, "dB初期化ToolStripMenuItem");
			DBinit init = Application.OpenForms.OfType<DBinit>().Single();

			Ui.Get<ComboBox>(init, "cmb_tbl").Text = "tbl_attachment";
			// Recreating the table empties it and restarts its generator, so the next
			// GEN_ID(ATTACH,1) returns 1 even though a row had already used it.
			Ui.Click(init, "btn_tblcreate");

			Assert.Contains("tbl_attachment table作成成功", Ui.Get<ListBox>(init, "listBox1").Items.Cast<string>());
			Assert.Empty(Ui.Query("SELECT seq FROM tbl_attachment"));
			Assert.Equal(new[] { "1" }, Ui.Query("SELECT GEN_ID(ATTACH,1) FROM RDB$DATABASE"));
		}

		[Fact]
		public void Distribution_asks_for_the_password_and_refuses_any_entry()
		{
			main m = Ui.Open(new main());
			Menu(m, "配布DToolStripMenuItem");
			F_dis_pass pass = Application.OpenForms.OfType<F_dis_pass>().Single();

			Assert.Equal(new[] { "パスワードを入力してください。" }, Ui.Click(pass, "btn_ok"));
			Ui.Set(pass, "txt_pass", "guess");
			Assert.Equal(new[] { "パスワードが違います。" }, Ui.Click(pass, "btn_ok"));
			// Apart from license forms, only main and the password form are open, so a refused
			// entry opens nothing else.
			Assert.Equal(2, Application.OpenForms.Count - Application.OpenForms.OfType<F_license>().Count());
		}

		[Fact]
		public void Export_writes_every_table_and_import_reads_it_back()
		{
			main m = Ui.Open(new main());
			Steps.Account();
			Steps.Group("1", "佐藤,sato@example.jp");
			Ui.Exec("INSERT INTO tbl_sign (seq,name,contents) VALUES(1,'店','-- 山田商店\r\nTEL 000')");
			F_mess_manage manage = Ui.Open(new F_mess_manage(m));
			Steps.Message(manage, "一通目", "一行目\t続き\r\n二行目", "/tmp/a.txt");
			Steps.Job(manage, 1, "1");
			// Export writes to a fixed file name on the desktop. Deleting the file first ensures
			// the reads below see this run's output.
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "anymail4dbdata.dat");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.Delete(file);

			// Answer replies to the message boxes raised by the menu click and returns their
			// texts. Export raises two, and the first names the file.
			string[] texts = Answer(m, "exportEToolStripMenuItem");
			Assert.Equal(2, texts.Length);
			Assert.Contains("anymail4dbdata.dat", texts[0]);
			string text = File.ReadAllText(file, Encoding.GetEncoding("shift_jis"));
			// Carriage returns are stripped so the checks hold for either line ending. Each table
			// section begins with a tab-separated header line followed by its rows.
			Assert.Contains("/*\ttbl\tmessage\n1\t一通目\t", text.Replace("\r", ""));
			// Multi-line values such as the signature are written between marker lines, which
			// keeps their inner line breaks.
			Assert.Contains("|=<<<=|\n-- 山田商店\nTEL 000\n|=>>>=|", text.Replace("\r", ""));

			// A fresh database shows that the import alone restores every table.
			Ui.FreshDb();
			m = Ui.Open(new main());
			Answer(m, "inportIToolStripMenuItem");
			// The account comes back with credential 0 and an empty user name and password.
			Assert.Equal(new[] { "1|127.0.0.1|office@example.jp|山田商店|0||" }, Ui.Query("SELECT seq,smtp_server,my_mail_address,sender,credential,user_name,pass_word FROM tbl_baseinfo"));
			Assert.Equal(new[] { "1|顧客|1" }, Ui.Query("SELECT seq,name,cnt FROM tbl_recip_group"));
			Assert.Equal(new[] { "sato@example.jp|佐藤|1" }, Ui.Query("SELECT mail_address,name,groupno FROM tbl_recipient"));
			// Tabs and line breaks inside the body survive, with lines rejoined by the platform
			// newline.
			Assert.Equal(new[] { "1|一通目|一行目\t続き" + Environment.NewLine + "二行目|1|$$$$" }, Ui.Query("SELECT seq,subject,body,insertflg,keyword FROM tbl_message"));
			Assert.Equal(new[] { "1|店|-- 山田商店" + Environment.NewLine + "TEL 000" }, Ui.Query("SELECT seq,name,contents FROM tbl_sign"));
			Assert.Equal(new[] { "1|1|/tmp/a.txt" }, Ui.Query("SELECT seq,messageno,attachmentfile FROM tbl_attachment"));
			Assert.Equal(new[] { "1|1|1|未" }, Ui.Query("SELECT jobno,groupno,messageno,terminate FROM tbl_job"));
			// Both generators resume after the imported rows, so each next value is 2.
			Assert.Equal(new[] { "2|2" }, Ui.Query("SELECT GEN_ID(JOBNO,1),GEN_ID(ATTACH,1) FROM RDB$DATABASE"));
		}

		static string[] Answer(main m, string item)
		{
			return Ui.Answer(() => Ui.Get<ToolStripMenuItem>(m, item).PerformClick()).ToArray();
		}

		[Fact]
		public void Contents_opens_the_help_file_in_the_viewer()
		{
			string viewer = Path.Combine(Path.GetTempPath(), "viewer.sh");
			string opened = Path.Combine(Path.GetTempPath(), "viewer.out");
			File.Delete(opened);
			// The script writes its first argument to viewer.out, recording which file main hands
			// to the viewer named in MONO_HELP_VIEWER.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
			Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			main m = Ui.Open(new main());

			Menu(m, "目次ToolStripMenuItem");

			Assert.True(Ui.Until(() => File.Exists(opened) && File.ReadAllText(opened) != "", 10));
			string chm = File.ReadAllText(opened).Trim();
			Assert.Equal(Path.Combine(Ui.Dir, "anymail3.chm"), chm);
			// The opened file must be a real compiled help file, whose first four bytes read ITSF.
			Assert.Equal("ITSF", Encoding.ASCII.GetString(File.ReadAllBytes(chm), 0, 4));
		}

		[Fact]
		public void Version_shows_the_version_and_release_date()
		{
			main m = Ui.Open(new main());
			Menu(m, "バージョンToolStripMenuItem");
			F_version v = Application.OpenForms.OfType<F_version>().Single();

			// The version and release date come from main, which passes them to F_version.
			Assert.Equal("バージョン 1.0", Ui.Get<Label>(v, "lbl_version").Text);
			Assert.Equal("リリース日 2009.10.20", Ui.Get<Label>(v, "lbl_release").Text);
		}
	}
}
