/*
 * Each test drives the program's own forms through the Ui and Steps helpers and then checks what
 * the user would see: the message box texts that Ui.Click collects, the job grid's state column,
 * the database rows that Ui.Query joins with '|', and the mails that SmtpStub stores. The sending
 * tests share one sequence: start SmtpStub, register an account, a group, messages and jobs, click
 * btn_start, and wait until the job row reads 済. The constructor runs before every test and resets
 * the database, so job and message numbers start again at 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace AnyMail3.Tests
{
	/// <summary>The rules that the jobs rest on: trial limits, duplicates, sending options, answers to empty fields.</summary>
	public class RuleTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts with no open forms, empty
		/// tables and the JOBNO generator back at 0. Assertions such as "1|未" and "2|済" depend on
		/// that reset.
		/// </summary>
		public RuleTests()
		{
			Ui.FreshDb();
		}

		/// <summary>Main window with the account on this machine and group 1; the messages are made and a job registered for each.</summary>
		static main Jobs(string[] recipients, params Action<F_mess_edit>[] messages)
		{
			main m = Ui.Open(new main());
			Steps.Account();
			Steps.Group("1", recipients);
			F_mess_manage manage = Ui.Open(new F_mess_manage(m));
			for (int i = 0; i < messages.Length; i++)
			{
				Steps.Message(manage, "件名" + i, "$$$$様", messages[i]);
				Steps.Job(manage, 1, (i + 1).ToString());
			}
			manage.Close();
			Ui.Activate(m);
			return m;
		}

		/// <summary>
		/// Column 3 of the main window's job grid holds each job's state. Row 0 is the first job
		/// registered.
		/// </summary>
		static string State(main m, int row)
		{
			return Steps.Cell(Ui.Get<DataGridView>(m, "dataGridView1"), row, 3);
		}

		[Fact]
		public void Trial_mode_allows_one_group_and_disables_DB_create_drop_and_distribution_table()
		{
			main m = Ui.Open(new main());
			F_recipmanage first = Steps.Group("1", "佐藤,sato@example.jp");
			// Steps.Group leaves its form open after registering group 1. Clicking btn_reg on it
			// again is refused, and a new form asking for group 2 is refused in the same way.
			Assert.Equal(new[] { "トライアルモードですので、これ以上のグループを作ることはできません。" }, Ui.Click(first, "btn_reg"));
			F_recipmanage second = Ui.Open(new F_recipmanage("trial"));
			Ui.Get<DataGridView>(second, "dataGridView1").Rows.Add("鈴木", "suzuki@example.jp");
			Ui.Get<ComboBox>(second, "cmb_groupno").Text = "2";
			Ui.Set(second, "txt_groupname", "取引先");
			Assert.Equal(new[] { "トライアルモードですので、これ以上のグループを作ることはできません。" }, Ui.Click(second, "btn_reg"));
			// Only group 1 is saved, with cnt 1, and only its single recipient.
			Assert.Equal(new[] { "1|顧客|1" }, Ui.Query("SELECT seq,name,cnt FROM tbl_recip_group"));
			Assert.Single(Ui.Query("SELECT name FROM tbl_recipient"));

			// The menu item opens DBinit as a separate form, which is found through OpenForms. In
			// this mode three of its buttons are disabled and table creation stays enabled.
			Ui.Get<ToolStripMenuItem>(m, "dB初期化ToolStripMenuItem").PerformClick();
			DBinit init = Application.OpenForms.OfType<DBinit>().Single();
			Assert.False(Ui.Get<Button>(init, "btn_DBcreate").Enabled);
			Assert.False(Ui.Get<Button>(init, "btn_dbdrop").Enabled);
			Assert.False(Ui.Get<Button>(init, "btn_disttbl_create").Enabled);
			Assert.True(Ui.Get<Button>(init, "btn_tblcreate").Enabled);
		}

		[Fact]
		public void Trial_mode_sends_at_most_ten_mails_a_job()
		{
			using (SmtpStub smtp = new SmtpStub())
			{
				// The group has eleven recipients, c1 to c11, and one plain message with no extra
				// settings.
				main m = Jobs(Enumerable.Range(1, 11).Select(i => "客" + i + ",c" + i + "@example.jp").ToArray(), e => { });
				Ui.Click(m, "btn_start");
				Assert.True(Ui.Until(() => State(m, 0) == "済"));

				// Eleven recipients but a sendcount of 10 shows the per-job limit. The stub holds
				// the same ten mails.
				Assert.Equal(new[] { "済|10" }, Ui.Query("SELECT terminate,sendcount FROM tbl_job"));
				Assert.Equal(10, smtp.Mails().Length);
			}
		}

		[Fact]
		public void Duplicate_addresses_are_marked_on_the_later_row_and_skipped_on_registration()
		{
			string csv = Path.Combine(Path.GetTempPath(), "dup.csv");
			// The CSV is written in Shift_JIS. Its third and fourth lines repeat the addresses of
			// its first two.
			File.WriteAllText(csv, "佐藤,sato@example.jp\r\n鈴木,suzuki@example.jp\r\n佐藤二,sato@example.jp\r\n鈴木二,suzuki@example.jp\r\n", Encoding.GetEncoding("shift_jis"));
			F_recipmanage frm = Ui.Open(new F_recipmanage("trial"));
			DataGridView grid = Ui.Get<DataGridView>(frm, "dataGridView1");
			grid.Rows.Add("高橋", "takahashi@example.jp");
			// The typed rows come first, and 田中 has no address. The CSV rows are then added after
			// them at indices 2 to 5.
			grid.Rows.Add("田中");

			Assert.Equal(new[] { "同一メールアドレスが2件あります。表中のデータに色がつけられています。同一データを削除して登録するには登録時のダイアローグで選択できます。" }, Ui.Click(frm, "btn_csvread", csv));
			// A null cell becomes a space so that unmarked rows stay visible in the joined string.
			// Only rows 4 and 5, the later copies, get "*".
			Assert.Equal(" | | | |*|*", string.Join("|", grid.Rows.Cast<DataGridViewRow>().Take(6).Select(r => r.Cells[2].Value ?? " ")));
			// Giving row 5 a new address leaves 佐藤二 as the only remaining duplicate. Answering Yes
			// then drops it. 田中, with no address, is not saved either, so cnt is 4.
			grid.Rows[5].Cells[1].Value = "jiro@example.jp";
			Ui.Get<ComboBox>(frm, "cmb_groupno").Text = "1";
			Ui.Set(frm, "txt_groupname", "顧客");
			Assert.Equal(new[] { "同一のメールアドレスがあります。同一データを削除して登録する場合は、はい(Y)をクリックしてください。" }, Ui.Click(frm, "btn_reg", DialogResult.Yes));

			Assert.Equal(new[] { "jiro@example.jp|鈴木二", "sato@example.jp|佐藤", "suzuki@example.jp|鈴木", "takahashi@example.jp|高橋" }, Ui.Query("SELECT mail_address,name FROM tbl_recipient ORDER BY mail_address"));
			Assert.Equal(new[] { "4" }, Ui.Query("SELECT cnt FROM tbl_recip_group"));
		}

		[Fact]
		public void Search_marks_exact_or_partial_matches_and_counts_them()
		{
			F_recipmanage frm = Ui.Open(new F_recipmanage("trial"));
			DataGridView grid = Ui.Get<DataGridView>(frm, "dataGridView1");
			grid.Rows.Add("佐藤", "sato@example.jp");
			grid.Rows.Add("佐藤花子", "hanako@example.jp");
			grid.Rows.Add("鈴木", "suzuki@example.jp");
			Ui.Set(frm, "txt_name", "佐藤");

			// An exact match on 佐藤 finds row 0 only, and only that row's first cell is painted
			// Pink.
			Assert.Equal(new[] { "検索件数は1です。" }, Ui.Click(frm, "btn_retrive"));
			Assert.Equal("Pink White", grid.Rows[0].Cells[0].Style.BackColor.Name + " " + grid.Rows[1].Cells[0].Style.BackColor.Name);
			Ui.Get<CheckBox>(frm, "chk_part").Checked = true;
			// With partial matching, 佐藤花子 also matches, which makes 2.
			Assert.Equal(new[] { "検索件数は2です。" }, Ui.Click(frm, "btn_retrive"));
			Ui.Set(frm, "txt_name", "");
			Ui.Set(frm, "txt_mailaddress", "example.jp");
			// chk_part stays checked, so "example.jp" matches all three addresses as a part.
			Assert.Equal(new[] { "検索件数は3です。" }, Ui.Click(frm, "btn_retrive"));
		}

		[Fact]
		public void Recipients_are_written_to_csv_cleared_and_the_group_deleted()
		{
			string csv = Path.Combine(Path.GetTempPath(), "written.csv");
			// Deleting the file first means a file left over from an earlier run cannot pass the
			// check.
			File.Delete(csv);
			F_recipmanage frm = Steps.Group("1", "佐藤,sato@example.jp", "鈴木,suzuki@example.jp");

			Ui.Click(frm, "btn_csvwrite", csv);
			// The two Replace calls turn either line ending into \r\n, so only the content is
			// compared.
			Assert.Equal("佐藤,sato@example.jp\r\n鈴木,suzuki@example.jp\r\n", File.ReadAllText(csv, Encoding.GetEncoding("shift_jis")).Replace("\r\n", "\n").Replace("\n", "\r\n"));
			Ui.Click(frm, "btn_clear");
			Assert.Equal(1, Ui.Get<DataGridView>(frm, "dataGridView1").Rows.Count);
			// Deleting with OK removes both the group row and its recipients.
			Ui.Click(frm, "btn_del", DialogResult.OK);

			Assert.Empty(Ui.Query("SELECT seq FROM tbl_recip_group"));
			Assert.Empty(Ui.Query("SELECT name FROM tbl_recipient"));
		}

		[Fact]
		public void A_reserved_job_is_sent_once_due_and_not_before()
		{
			using (SmtpStub smtp = new SmtpStub())
			{
				main m = Ui.Open(new main());
				Steps.Account();
				Steps.Group("1", "佐藤,sato@example.jp");
				F_mess_manage manage = Ui.Open(new F_mess_manage(m));
				Steps.Message(manage, "予約", "本文");
				Steps.Job(manage, 1, "1", DateTime.Now.AddYears(1));
				// Both jobs send message 1. One is due a year ahead and the other was due a minute
				// ago.
				Steps.Job(manage, 1, "1", DateTime.Now.AddMinutes(-1));
				manage.Close();
				Ui.Activate(m);

				Ui.Click(m, "btn_start");
				Assert.True(Ui.Until(() => State(m, 1) == "済"));
				// The wait covers only the second job. The extra two seconds give the sender a
				// chance to send the future job too, if it wrongly did so.
				Ui.Pump(2000);

				Assert.Equal("未", State(m, 0));
				Assert.Equal(new[] { "1|未", "2|済" }, Ui.Query("SELECT jobno,terminate FROM tbl_job ORDER BY jobno"));
				Assert.Single(smtp.Mails());
			}
		}

		[Fact]
		public void Mails_follow_the_message_keyword_insertion_format_and_priority()
		{
			using (SmtpStub smtp = new SmtpStub())
			{
				main m = Jobs(new[] { "佐藤,sato@example.jp" },
					e =>
					{
						// Changing the keyword leaves $$$$ as plain text in the first mail, while
						// 【名前】 is replaced by the recipient's name.
						Ui.Set(e, "txt_keyword", "【名前】");
						Ui.Set(e, "txt_body", "【名前】様 $$$$");
						Ui.Get<RadioButton>(e, "rb_html").Checked = true;
						Ui.Get<RadioButton>(e, "rb_high").Checked = true;
					},
					e =>
					{
						// With insertion off, the default body "$$$$様" is sent unchanged.
						Ui.Get<CheckBox>(e, "chk_insertword").Checked = false;
						Ui.Get<RadioButton>(e, "rb_low").Checked = true;
					});
				Ui.Click(m, "btn_start");
				Assert.True(Ui.Until(() => State(m, 1) == "済"));

				// Mails are ordered by file name, and the test relies on that order matching the
				// sending order.
				string[] mails = smtp.Mails();
				Assert.Equal(2, mails.Length);
				Assert.Contains("佐藤様 $$$$", mails[0]);
				Assert.Matches(new Regex("^Content-Type: text/html", RegexOptions.Multiline | RegexOptions.IgnoreCase), mails[0]);
				Assert.Matches(new Regex("^X-Priority: 1", RegexOptions.Multiline | RegexOptions.IgnoreCase), mails[0]);
				Assert.Contains("$$$$様", mails[1]);
				Assert.Matches(new Regex("^Content-Type: text/plain", RegexOptions.Multiline | RegexOptions.IgnoreCase), mails[1]);
				Assert.Matches(new Regex("^X-Priority: 5", RegexOptions.Multiline | RegexOptions.IgnoreCase), mails[1]);
			}
		}

		[Fact]
		public void SMTP_auth_sends_with_the_right_password_and_stops_with_a_wrong_one()
		{
			// The stub accepts only user and secret.
			using (SmtpStub smtp = new SmtpStub("user", "secret"))
			{
				main m = Ui.Open(new main());
				Steps.Account(true, "user", "secret");
				Steps.Group("1", "佐藤,sato@example.jp");
				F_mess_manage manage = Ui.Open(new F_mess_manage(m));
				Steps.Message(manage, "認証", "本文");
				Steps.Job(manage, 1, "1");
				Ui.Activate(m);
				Ui.Click(m, "btn_start");
				Assert.True(Ui.Until(() => State(m, 0) == "済"));
				Assert.Single(smtp.Mails());

				Ui.Click(m, "btn_stop");
				// The account is changed to a wrong password and job 2 is registered for the same
				// message.
				Steps.Account(true, "user", "wrong");
				Steps.Job(manage, 1, "1");
				Ui.Activate(m);
				TextBox state = Ui.Get<TextBox>(m, "txt_state");
				// Answer is called directly instead of Until so that the error box text is kept.
				// The loop waits up to 30 seconds for txt_state to leave 運用中.
				string[] boxes = Ui.Answer(() =>
				{
					Ui.Get<Button>(m, "btn_start").PerformClick();
					DateTime end = DateTime.Now.AddSeconds(30);
					while (state.Text == "運用中" && DateTime.Now < end)
						Ui.Pump(50);
				}).ToArray();

				Assert.StartsWith("Mail Send Error", Assert.Single(boxes));
				Assert.Equal("停止中", state.Text);
				// The failed job stays 未 and no second mail arrives.
				Assert.Equal(new[] { "1|済", "2|未" }, Ui.Query("SELECT jobno,terminate FROM tbl_job ORDER BY jobno"));
				Assert.Single(smtp.Mails());
			}
		}

		[Fact]
		public void Empty_fields_and_missing_selections_are_answered_and_nothing_is_saved()
		{
			main m = Ui.Open(new main());
			// With no base information saved, start is refused. Delete is refused because no job
			// is selected.
			Assert.Equal(new[] { "基本情報が設定されていません" }, Ui.Click(m, "btn_start"));
			Assert.Equal(new[] { "項目が選択されていません。" }, Ui.Click(m, "btn_delete"));

			F_Env env = Ui.Open(new F_Env());
			// F_Env checks the server first and the address second.
			Assert.Equal(new[] { "SMTPサーバーが指定されていません。" }, Ui.Click(env, "btn_reg"));
			Ui.Set(env, "txt_smtp_server", "127.0.0.1");
			Assert.Equal(new[] { "メールアドレスが指定されていません。" }, Ui.Click(env, "btn_reg"));
			env.Close();

			F_recipmanage recip = Ui.Open(new F_recipmanage("trial"));
			Assert.Equal(new[] { "グループNOが指定されていません。" }, Ui.Click(recip, "btn_reg"));
			Ui.Get<ComboBox>(recip, "cmb_groupno").Text = "1";
			Assert.Equal(new[] { "グループ名が指定されていません。" }, Ui.Click(recip, "btn_reg"));
			Assert.Equal(new[] { "名前かメールアドレスを指定してください。" }, Ui.Click(recip, "btn_retrive"));
			recip.Close();

			// The group is inserted directly so that cmb_groupno has an item at index 0.
			Ui.Exec("INSERT INTO tbl_recip_group (seq,name,cnt) VALUES(1,'顧客',0)");
			F_mess_manage manage = Ui.Open(new F_mess_manage(m));
			Assert.Equal(new[] { "グループNOが指定されていません。" }, Ui.Click(manage, "btn_jobreg"));
			Ui.Get<ComboBox>(manage, "cmb_groupno").SelectedIndex = 0;
			Assert.Equal(new[] { "メッセージNOが指定されていません。" }, Ui.Click(manage, "btn_jobreg"));
			Assert.Equal(new[] { "項目が選択されていません。" }, Ui.Click(manage, "btn_corr"));
			Assert.Equal(new[] { "項目が選択されていません。" }, Ui.Click(manage, "btn_del"));

			Assert.Empty(Ui.Query("SELECT seq FROM tbl_baseinfo"));
			Assert.Empty(Ui.Query("SELECT jobno FROM tbl_job"));
			Assert.Equal(new[] { "1" }, Ui.Query("SELECT seq FROM tbl_recip_group"));
			// Only main and the manage form remain open, apart from any F_license forms, so none
			// of the refused clicks left a window behind.
			Assert.Equal(2, Application.OpenForms.Count - Application.OpenForms.OfType<F_license>().Count());
		}
	}
}
