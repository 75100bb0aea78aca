using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnyMail3.Tests
{
	/// <summary>
	/// Drives the program's forms as a user does: a fresh database, the controls by name, and the
	/// modal dialogs answered from a UI-thread timer.
	/// </summary>
	static class Ui
	{
		public static string Dir { get { return Application.StartupPath; } }

		static bool copied;

		/// <summary>
		/// Closes every open form and gives the program a fresh database: the shipped copy at first;
		/// later its tables emptied, since main_Load leaves its connection open and so the file in use.
		/// </summary>
		public static void FreshDb()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				f.Dispose();
			FbConnection.ClearAllPools();
			if (!copied)
			{
				File.Copy(Path.Combine(Dir, "fresh.fdb"), Path.Combine(Dir, "maildb3.fdb"), true);
				copied = true;
				return;
			}
			foreach (string table in new[] { "tbl_recip_group", "tbl_recipient", "tbl_baseinfo", "tbl_message", "tbl_attachment", "tbl_sign", "tbl_job", "tbl_runstate" })
				Exec("DELETE FROM " + table);
			Exec("SET GENERATOR ATTACH TO 0");
			Exec("SET GENERATOR JOBNO TO 0");
		}

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public static void Set(object form, string field, string text)
		{
			Get<Control>(form, field).Text = text;
		}

		public static T Open<T>(T form) where T : Form
		{
			form.Show();
			Pump();
			return form;
		}

		public static void Pump(int ms = 100)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			do
			{
				Application.DoEvents();
				Thread.Sleep(5);
			} while (DateTime.Now < end);
		}

		/// <summary>Waits for the condition, closing with OK any message box that opens meanwhile.</summary>
		public static bool Until(Func<bool> done, int seconds = 30)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			Answer(() =>
			{
				while (!done() && DateTime.Now < end)
					Pump(50);
			});
			return done();
		}

		/// <summary>
		/// Switches to the form as a user does and waits for its Activated. Mono can take a form for
		/// active while another window holds the focus: then another form is activated first.
		/// </summary>
		public static void Activate(Form form)
		{
			bool fired = false;
			EventHandler activated = delegate { fired = true; };
			form.Activated += activated;
			form.Activate();
			if (!Until(() => fired, 1))
			{
				Form other = Application.OpenForms.Cast<Form>().First(f => f != form && f.Visible);
				other.Activate();
				Until(() => Form.ActiveForm == other, 2);
				Pump(300);
				form.Activate();
				Until(() => fired, 5);
			}
			form.Activated -= activated;
			Pump(300);
		}

		/// <summary>
		/// Brings the form to the front and clicks the button, answering the dialogs it opens in
		/// order: a DialogResult for a message box (OK once the list runs out), a path for a file
		/// dialog. Returns the message texts.
		/// </summary>
		public static List<string> Click(object form, string button, params object[] answers)
		{
			Form f = (Form)form;
			f.Activate();
			Until(() => Form.ActiveForm == f, 5);
			Pump(300);
			return Answer(() => Get<Button>(form, button).PerformClick(), answers);
		}

		public static List<string> Answer(Action act, params object[] answers)
		{
			List<string> texts = new List<string>();
			HashSet<Form> done = new HashSet<Form>();
			int next = 0;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!f.Visible || done.Contains(f))
						continue;
					object answer = next < answers.Length ? answers[next] : DialogResult.OK;
					if (f.GetType().Name == "MessageBoxForm")
					{
						done.Add(f);
						next++;
						texts.Add(Get<string>(f, "msgbox_text"));
						f.DialogResult = (DialogResult)answer;
					}
					else if (f.GetType().Name == "DialogForm")
					{
						done.Add(f);
						next++;
						object dialog = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
						FieldInfo combo = typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance);
						((ComboBox)combo.GetValue(dialog)).Text = (string)answer;
						((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
					}
				}
			};
			timer.Start();
			try
			{
				act();
				Pump();
			}
			finally
			{
				timer.Dispose();
			}
			return texts;
		}

		/// <summary>Rows of a query on the program's database, each row's values joined by '|'.</summary>
		public static List<string> Query(string sql)
		{
			List<string> rows = new List<string>();
			FbConnection cn = Connect();
			using (FbCommand cmd = new FbCommand(sql, cn, cn.BeginTransaction()))
			using (FbDataReader dr = cmd.ExecuteReader())
				while (dr.Read())
					rows.Add(string.Join("|", Enumerable.Range(0, dr.FieldCount).Select(i => Convert.ToString(dr.GetValue(i)))));
			cn.Close();
			return rows;
		}

		static FbConnection Connect()
		{
			FbConnection cn = new FbConnection("ServerType=1;User=SYSDBA;Charset=UNICODE_FSS;Pooling=false;Database=" + Path.Combine(Dir, "maildb3.fdb"));
			cn.Open();
			return cn;
		}

		public static void Exec(string sql)
		{
			FbConnection cn = Connect();
			using (FbCommand cmd = new FbCommand(sql, cn))
				cmd.ExecuteNonQuery();
			cn.Close();
		}
	}
}
