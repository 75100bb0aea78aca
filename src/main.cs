/*
 * Runs a Windows Forms main window that lists mail jobs from a Firebird database, sends them on a
 * one-second timer, and backs up or restores the whole database as a tab-separated text file. On
 * load the form reads tbl_distribute to set the shared mode and id values, which gate the timer, a
 * per-job send cap in trial mode and the license dialog. The grid is rebuilt from tbl_job each
 * time the form is activated, and timer1_Tick reads its cells back to decide which jobs are due,
 * then pulls account, message, attachment and recipient rows and sends one message per recipient
 * through SmtpClient. Two static flags coordinate this: one is the run/stop switch set by the
 * start and stop buttons, the other keeps a tick from processing the grid while another tick is
 * mid-send. Export writes every table in a fixed order with section markers, and import replays
 * that file in one transaction, emptying each listed table before inserting its rows.
 */
namespace AnyMail3
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Net.Mail;
	using System.Net;
	using FirebirdSql.Data.FirebirdClient;
	using System.IO;
	using System.Text;

	/// <summary>
	/// main の概要の説明です。
	/// </summary>
	public class main : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container that owns timer1, so the Dispose override below releases the timer together
		/// with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem 環境設定ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 受信者管理ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 送信メッセージ管理ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ツールToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dB初期化ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 目次ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem バージョンToolStripMenuItem;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btn_start;
		private System.Windows.Forms.TextBox txt_state;
		private System.Windows.Forms.Button btn_stop;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btn_JobNew;
		private System.Windows.Forms.Button btn_delete;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.TextBox txt_today;
		/// <summary>
		/// Grid columns are addressed by position elsewhere: 0 job number, 1 group number, 2
		/// message number, 3 state, 4 start time, 5 end time, 6 send count, 7 Column1 reserve flag,
		/// 8 c_sch reserve time. refresh adds rows in this order, and timer1_Tick and
		/// btn_delete_Click read Cells[n] by these indexes, so reordering or inserting columns
		/// breaks all of them.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn c_jobno;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_groupno;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_messageno;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_complete;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_start;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_end;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_count;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn c_sch;
		private System.Windows.Forms.ToolStripMenuItem 配布DToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ライセンス更新LToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dBデータexportEToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportEToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem inportIToolStripMenuItem;

		//本プロジェクト全体のデータ
		private static string mode;
		/// <summary>
		/// version is written into the export file's header line; version and release are both
		/// passed to the version dialog.
		/// </summary>
		static string version = "1.0";
		static string release = "2009.10.20";
		/// <summary>
		/// Four values from the tbl_distribute row, filled in main_Load and passed to F_license
		/// both at load in trial mode and from the license update menu; null until main_Load has
		/// run.
		/// </summary>
		string[] id;
		/// <summary>
		/// Cleared while a job is being sent, so a tick raised during Application.DoEvents returns
		/// at once instead of walking the grid again; every exit from timer1_Tick after it is
		/// cleared sets it back to true.
		/// </summary>
		private static bool eventeable = false;
		/// <summary>
		/// Run switch: true only between the start button and the stop button or a send error.
		/// While it is false, ticks only update the clock, and the loops in timer1_Tick check it to
		/// stop between jobs and between recipients.
		/// </summary>
		private static bool timereable = false;
		//インポートで消去を許可するテーブル
		private static readonly string[] importtables = { "baseinfo", "recip_group", "recipient", "message", "sign", "attachment", "job" };

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose call, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(main));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.環境設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.受信者管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.送信メッセージ管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ツールToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dB初期化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.配布DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ライセンス更新LToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dBデータexportEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.inportIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.目次ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バージョンToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.c_jobno = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_groupno = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_messageno = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_complete = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_start = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_end = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_count = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.c_sch = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txt_state = new System.Windows.Forms.TextBox();
			this.btn_stop = new System.Windows.Forms.Button();
			this.btn_start = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btn_delete = new System.Windows.Forms.Button();
			this.btn_JobNew = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.txt_today = new System.Windows.Forms.TextBox();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.環境設定ToolStripMenuItem,
            this.受信者管理ToolStripMenuItem,
            this.送信メッセージ管理ToolStripMenuItem,
            this.ツールToolStripMenuItem,
            this.ヘルプToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(898, 26);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// 環境設定ToolStripMenuItem
			// 
			this.環境設定ToolStripMenuItem.Name = "環境設定ToolStripMenuItem";
			this.環境設定ToolStripMenuItem.ShortcutKeyDisplayString = "";
			this.環境設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.環境設定ToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
			this.環境設定ToolStripMenuItem.Text = "環境設定(&E)";
			this.環境設定ToolStripMenuItem.Click += new System.EventHandler(this.環境設定ToolStripMenuItem_Click);
			// 
			// 受信者管理ToolStripMenuItem
			// 
			this.受信者管理ToolStripMenuItem.Name = "受信者管理ToolStripMenuItem";
			this.受信者管理ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.受信者管理ToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
			this.受信者管理ToolStripMenuItem.Text = "受信者管理(&R)";
			this.受信者管理ToolStripMenuItem.Click += new System.EventHandler(this.受信者管理ToolStripMenuItem_Click);
			// 
			// 送信メッセージ管理ToolStripMenuItem
			// 
			this.送信メッセージ管理ToolStripMenuItem.Name = "送信メッセージ管理ToolStripMenuItem";
			this.送信メッセージ管理ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.送信メッセージ管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
			this.送信メッセージ管理ToolStripMenuItem.Text = "送信メッセージ管理(&M)";
			this.送信メッセージ管理ToolStripMenuItem.Click += new System.EventHandler(this.送信メッセージ管理ToolStripMenuItem_Click);
			// 
			// ツールToolStripMenuItem
			// 
			this.ツールToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dB初期化ToolStripMenuItem,
            this.配布DToolStripMenuItem,
            this.ライセンス更新LToolStripMenuItem,
            this.dBデータexportEToolStripMenuItem});
			this.ツールToolStripMenuItem.Name = "ツールToolStripMenuItem";
			this.ツールToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.ツールToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
			this.ツールToolStripMenuItem.Text = "ツール(&T)";
			// 
			// dB初期化ToolStripMenuItem
			// 
			this.dB初期化ToolStripMenuItem.Name = "dB初期化ToolStripMenuItem";
			this.dB初期化ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.dB初期化ToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.dB初期化ToolStripMenuItem.Text = "DB初期化(&I)";
			this.dB初期化ToolStripMenuItem.Click += new System.EventHandler(this.dB初期化ToolStripMenuItem_Click);
			// 
			// 配布DToolStripMenuItem
			// 
			this.配布DToolStripMenuItem.Name = "配布DToolStripMenuItem";
			this.配布DToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.配布DToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.配布DToolStripMenuItem.Text = "配布(&D)";
			this.配布DToolStripMenuItem.Click += new System.EventHandler(this.配布DToolStripMenuItem_Click);
			// 
			// ライセンス更新LToolStripMenuItem
			// 
			this.ライセンス更新LToolStripMenuItem.Name = "ライセンス更新LToolStripMenuItem";
			this.ライセンス更新LToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
			this.ライセンス更新LToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.ライセンス更新LToolStripMenuItem.Text = "ライセンス更新(&L)";
			this.ライセンス更新LToolStripMenuItem.Click += new System.EventHandler(this.ライセンス更新LToolStripMenuItem_Click);
			// 
			// dBデータexportEToolStripMenuItem
			// 
			this.dBデータexportEToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportEToolStripMenuItem,
            this.inportIToolStripMenuItem});
			this.dBデータexportEToolStripMenuItem.Name = "dBデータexportEToolStripMenuItem";
			this.dBデータexportEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
			this.dBデータexportEToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
			this.dBデータexportEToolStripMenuItem.Text = "DBデータ(&M)";
			// 
			// exportEToolStripMenuItem
			// 
			this.exportEToolStripMenuItem.Name = "exportEToolStripMenuItem";
			this.exportEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
			this.exportEToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.exportEToolStripMenuItem.Text = "export(&E)";
			this.exportEToolStripMenuItem.Click += new System.EventHandler(this.exportEToolStripMenuItem_Click);
			// 
			// inportIToolStripMenuItem
			// 
			this.inportIToolStripMenuItem.Name = "inportIToolStripMenuItem";
			this.inportIToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.inportIToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.inportIToolStripMenuItem.Text = "import(&I)";
			this.inportIToolStripMenuItem.Click += new System.EventHandler(this.inportIToolStripMenuItem_Click);
			// 
			// ヘルプToolStripMenuItem
			// 
			this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.目次ToolStripMenuItem,
            this.バージョンToolStripMenuItem});
			this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
			this.ヘルプToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
			this.ヘルプToolStripMenuItem.Size = new System.Drawing.Size(75, 22);
			this.ヘルプToolStripMenuItem.Text = "ヘルプ(&H)";
			// 
			// 目次ToolStripMenuItem
			// 
			this.目次ToolStripMenuItem.Name = "目次ToolStripMenuItem";
			this.目次ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.目次ToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.目次ToolStripMenuItem.Text = "目次(&C)";
			this.目次ToolStripMenuItem.Click += new System.EventHandler(this.目次ToolStripMenuItem_Click);
			// 
			// バージョンToolStripMenuItem
			// 
			this.バージョンToolStripMenuItem.Name = "バージョンToolStripMenuItem";
			this.バージョンToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.バージョンToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
			this.バージョンToolStripMenuItem.Text = "バージョン(&V)";
			this.バージョンToolStripMenuItem.Click += new System.EventHandler(this.バージョンToolStripMenuItem_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new System.Drawing.Point(280, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(121, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "送信ジョブ一覧表";
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.c_jobno,
            this.c_groupno,
            this.c_messageno,
            this.c_complete,
            this.c_start,
            this.c_end,
            this.c_count,
            this.Column1,
            this.c_sch});
			this.dataGridView1.Location = new System.Drawing.Point(52, 78);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowTemplate.Height = 21;
			this.dataGridView1.Size = new System.Drawing.Size(786, 272);
			this.dataGridView1.TabIndex = 2;
			// 
			// c_jobno
			// 
			this.c_jobno.HeaderText = "JobNo";
			this.c_jobno.Name = "c_jobno";
			this.c_jobno.ReadOnly = true;
			this.c_jobno.Width = 70;
			// 
			// c_groupno
			// 
			this.c_groupno.HeaderText = "GroupNo";
			this.c_groupno.Name = "c_groupno";
			this.c_groupno.ReadOnly = true;
			this.c_groupno.Width = 60;
			// 
			// c_messageno
			// 
			this.c_messageno.HeaderText = "MessageNo";
			this.c_messageno.Name = "c_messageno";
			this.c_messageno.ReadOnly = true;
			this.c_messageno.Width = 80;
			// 
			// c_complete
			// 
			this.c_complete.HeaderText = "済";
			this.c_complete.Name = "c_complete";
			this.c_complete.ReadOnly = true;
			this.c_complete.Width = 20;
			// 
			// c_start
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.c_start.DefaultCellStyle = dataGridViewCellStyle1;
			this.c_start.FillWeight = 120F;
			this.c_start.HeaderText = "　　　開始";
			this.c_start.Name = "c_start";
			this.c_start.ReadOnly = true;
			this.c_start.Width = 130;
			// 
			// c_end
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.c_end.DefaultCellStyle = dataGridViewCellStyle2;
			this.c_end.FillWeight = 120F;
			this.c_end.HeaderText = "　　　終了";
			this.c_end.Name = "c_end";
			this.c_end.ReadOnly = true;
			this.c_end.Width = 130;
			// 
			// c_count
			// 
			this.c_count.HeaderText = "件数";
			this.c_count.Name = "c_count";
			this.c_count.ReadOnly = true;
			this.c_count.Width = 40;
			// 
			// Column1
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column1.DefaultCellStyle = dataGridViewCellStyle3;
			this.Column1.HeaderText = "  予約";
			this.Column1.Name = "Column1";
			this.Column1.Width = 80;
			// 
			// c_sch
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.c_sch.DefaultCellStyle = dataGridViewCellStyle4;
			this.c_sch.FillWeight = 130F;
			this.c_sch.HeaderText = "　  　　予定";
			this.c_sch.Name = "c_sch";
			this.c_sch.ReadOnly = true;
			this.c_sch.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.c_sch.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.c_sch.Width = 130;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.LightSteelBlue;
			this.groupBox1.Controls.Add(this.txt_state);
			this.groupBox1.Controls.Add(this.btn_stop);
			this.groupBox1.Controls.Add(this.btn_start);
			this.groupBox1.Location = new System.Drawing.Point(482, 371);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(356, 76);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "運用";
			// 
			// txt_state
			// 
			this.txt_state.BackColor = System.Drawing.Color.DodgerBlue;
			this.txt_state.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.txt_state.Location = new System.Drawing.Point(242, 26);
			this.txt_state.Name = "txt_state";
			this.txt_state.ReadOnly = true;
			this.txt_state.Size = new System.Drawing.Size(98, 31);
			this.txt_state.TabIndex = 2;
			this.txt_state.Text = "停止中";
			this.txt_state.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btn_stop
			// 
			this.btn_stop.Location = new System.Drawing.Point(128, 25);
			this.btn_stop.Name = "btn_stop";
			this.btn_stop.Size = new System.Drawing.Size(88, 32);
			this.btn_stop.TabIndex = 1;
			this.btn_stop.Text = "停止";
			this.btn_stop.UseVisualStyleBackColor = true;
			this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
			// 
			// btn_start
			// 
			this.btn_start.Location = new System.Drawing.Point(23, 25);
			this.btn_start.Name = "btn_start";
			this.btn_start.Size = new System.Drawing.Size(88, 32);
			this.btn_start.TabIndex = 0;
			this.btn_start.Text = "開始";
			this.btn_start.UseVisualStyleBackColor = true;
			this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.LightSteelBlue;
			this.groupBox3.Controls.Add(this.btn_delete);
			this.groupBox3.Controls.Add(this.btn_JobNew);
			this.groupBox3.Location = new System.Drawing.Point(52, 371);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(223, 74);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "ジョブ管理";
			// 
			// btn_delete
			// 
			this.btn_delete.Location = new System.Drawing.Point(117, 25);
			this.btn_delete.Name = "btn_delete";
			this.btn_delete.Size = new System.Drawing.Size(88, 32);
			this.btn_delete.TabIndex = 3;
			this.btn_delete.Text = "削除";
			this.btn_delete.UseVisualStyleBackColor = true;
			this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
			// 
			// btn_JobNew
			// 
			this.btn_JobNew.Location = new System.Drawing.Point(14, 25);
			this.btn_JobNew.Name = "btn_JobNew";
			this.btn_JobNew.Size = new System.Drawing.Size(88, 32);
			this.btn_JobNew.TabIndex = 1;
			this.btn_JobNew.Text = "新規作成";
			this.btn_JobNew.UseVisualStyleBackColor = true;
			this.btn_JobNew.Click += new System.EventHandler(this.btn_JobNew_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 456);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(898, 22);
			this.statusStrip1.TabIndex = 6;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// txt_today
			// 
			this.txt_today.BackColor = System.Drawing.Color.Cyan;
			this.txt_today.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_today.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.txt_today.Location = new System.Drawing.Point(686, 41);
			this.txt_today.Name = "txt_today";
			this.txt_today.ReadOnly = true;
			this.txt_today.Size = new System.Drawing.Size(152, 23);
			this.txt_today.TabIndex = 7;
			this.txt_today.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(898, 478);
			this.Controls.Add(this.txt_today);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "main";
			this.Text = "Anymail3";
			this.Load += new System.EventHandler(this.main_Load);
			this.Activated += new System.EventHandler(this.main_Activated);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// After the designer layout is built, separators are inserted by index: position 3 of the
		/// Tools drop-down [DB init, distribute, license update, DB data] places one before the DB
		/// data submenu, and position 1 of Help places one between contents and version.
		/// </summary>
		public main()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			//セパレータを挿入
			ツールToolStripMenuItem.DropDownItems.Insert(3, new ToolStripSeparator());
			ヘルプToolStripMenuItem.DropDownItems.Insert(1, new ToolStripSeparator());

		}


		private void 環境設定ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Each click creates and shows a new modeless window; nothing stops several being open
			// at once.
			Form env = new F_Env();

			env.Show();	
		}

		/// <summary>
		/// Starts the run only if tbl_baseinfo has a seq=1 row whose server, address and sender
		/// columns can be read; the values themselves are read just to prove the row is there.
		/// </summary>
		private void btn_start_Click(object sender, System.EventArgs e)
		{
			bool baseinfoexist = false;
			//基本情報入力の有無の確認
			DB dbf = new DB(Application.StartupPath);
			if (dbf == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection cn = dbf.DBopen();
			string sql = "SELECT smtp_server,my_mail_address,sender FROM tbl_baseinfo WHERE seq=1;";

			FbTransaction trn = cn.BeginTransaction();

			FbCommand cmd = new FbCommand(sql, cn, trn);
			
			try
			{
				//データベースからデータリーダーを取得
				FbDataReader dr = cmd.ExecuteReader();
				while (dr.Read()) 
				{
					string servername = (string)dr.GetString(0);
					string myname = (string)dr.GetString(1);
					string namew = (string)dr.GetString(2);

					// Any row read sets the flag; a read exception shows the error, leaves the
					// flag false and so leads to the warning below.
					baseinfoexist = true;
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
			if (!baseinfoexist)
			{
				MessageBox.Show("基本情報が設定されていません","エラー",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			txt_state.Text  = "運用中";
			txt_state.BackColor = Color.Red;

			// Setting both flags lets the next tick, at most a second away, scan the grid and send
			// due jobs.
			timereable = true;
			eventeable = true;
	

		}

		/// <summary>
		/// Only the run switch is cleared; a tick that is already sending notices it at its next
		/// row or recipient check and stops there.
		/// </summary>
		private void btn_stop_Click(object sender, System.EventArgs e)
		{
			timereable = false;
			txt_state.Text  = "停止中";
			txt_state.BackColor = Color.DodgerBlue;
	
		}

		private void バージョンToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Form vers = new F_version( version, release);

			vers.Show();		
		}

		private void 受信者管理ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The license mode read in main_Load is handed to the recipient manager, as it is to
			// the DB init form below.
			Form frm = new F_recipmanage(mode);

			frm.Show();	
	
		}

		private void dB初期化ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Form frm = new DBinit(mode);

			frm.Show();	
		}

		private void 送信メッセージ管理ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Passes this form to the message manager; btn_JobNew_Click opens the same form the
			// same way.
			Form frm = new F_mess_manage(this);

			frm.Show();	
		}

		/// <summary>
		/// Reads the single tbl_distribute row with seq 1 into id and mode; these decide whether
		/// the timer starts at all.
		/// </summary>
		private void main_Load(object sender, System.EventArgs e)
		{
			DB dbf = new DB(Application.StartupPath);
			if (dbf == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection cn = dbf.DBopen();
			string sql = "SELECT id1,id2,id3,id4,mode FROM tbl_distribute WHERE seq=1;";

			FbTransaction trn = cn.BeginTransaction();

			FbCommand cmd = new FbCommand(sql, cn, trn);
			id = new string[4];
			try
			{
				//データベースからデータリーダーを取得
				FbDataReader dr = cmd.ExecuteReader();
				while (dr.Read()) 
				{
					id[0] = (string)dr.GetString(0);
					id[1] = (string)dr.GetString(1);
					id[2] = (string)dr.GetString(2);
					id[3] = (string)dr.GetString(3);
					mode = (string)dr.GetString(4);
				}
				// データリーダーを閉じます。
				dr.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show("tbl_distribute read Error " + ex.ToString());
				cn.Close();
				cn = null;
				return;
			}
			// Only these four mode values enable the timer. Any other value sets mode to "illegal"
			// and leaves timer1 disabled, so neither the clock display nor sending ever runs in
			// this session.
			if (mode.Equals("trial") || mode.Equals("permit") || mode.Equals("super") || mode.Equals("noripi"))
			{
				// Trial mode shows the license dialog at once and disables the license update menu
				// item.
				if (mode.Equals("trial"))		//トライアルモードの表示
				{
					Form frm_l = new F_license(id[0], id[1], id[2], id[3]);

					frm_l.Show();
					ライセンス更新LToolStripMenuItem.Enabled = false;
				}
				// Ticks every 1000 ms from now on, but with timereable false each tick only
				// refreshes the clock until start is pressed.
				timer1.Interval = 1000;
				timer1.Enabled = true;
				timereable = false;
			}
			else
			{
				MessageBox.Show("データベースデータに異常があります。システムを使用できません。","エラー",MessageBoxButtons.OK, MessageBoxIcon.Error);
				mode = "illegal";				
			}
		}

		/// <summary>
		/// Each tick shows the current time, then, if running and not already mid-send, walks every
		/// grid row and sends each due job in turn, writing its result back to the grid and
		/// tbl_job.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			txt_today.Text = DateTime.Now.ToString();
			if (!timereable)
				return;
			if (!eventeable)
				return;

			int rows = dataGridView1.Rows.Count;
			bool okw = false;

			//データベースオープン
			DB dbf = new DB(Application.StartupPath);
			if (dbf == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection cn = dbf.DBopen();
			//テーブル走査のため、最初はselect文のみ
			for (int row=0; row < rows ; row++)
			{
				if (!timereable)
						break;
				okw = false;
				// A row is due only while its state is "未". With reserve flag "なし" it is sent at
				// once; with "あり" it waits until now is later than the column 8 time. Example:
				// reserve time 10:00:00 and a tick at 10:00:01 gives Compare > 0 and sends; a tick
				// at exactly 10:00:00 gives 0 and waits.
				string modew = (string)dataGridView1.Rows[row].Cells[7].Value;
				string statew = (string)dataGridView1.Rows[row].Cells[3].Value;
				if (modew.Equals("なし") && statew.Equals("未"))
					okw = true;
				if (modew.Equals("あり") && statew.Equals("未"))
				{
					DateTime dt = DateTime.Now;
					string schw = (string)dataGridView1.Rows[row].Cells[8].Value;
					DateTime tm = DateTime.Parse(schw);
					if (DateTime.Compare(dt,tm) > 0) 
						okw = true;		
				}
				if (okw)		//すべての条件をクリアしたら送信を開始する
				{
					// Cleared before the DoEvents call below so a re-entrant tick returns early;
					// it does not stop this loop from also sending later due rows in the same
					// tick.
					eventeable = false;
					//当該行を色付けする
					for (int n=0; n < 9; n++)
						dataGridView1.Rows[row].Cells[n].Style.BackColor = Color.Yellow;

					string jobno = (string)dataGridView1.Rows[row].Cells[0].Value;
					// "中" marks the job in progress in the grid only; tbl_job is not touched until
					// the whole job is done.
					dataGridView1.Rows[row].Cells[3].Value = "中";
					DateTime dts = DateTime.Now;
					string  st = dts.ToString();

					//アカウント情報取得
					Application.DoEvents();

					// Reads every tbl_baseinfo row; if there are several, the values from the last
					// row read are used for sending.
					string sql = "SELECT seq,smtp_server,my_mail_address,sender,credential,user_name,pass_word FROM tbl_baseinfo;";

					FbTransaction trn = cn.BeginTransaction();

					FbCommand cmd = new FbCommand(sql, cn, trn);
					string mailserver = "";
					string myaddress = "";
					string sender_w = "";
					int crd = 0;
					string user_name = "";
					string pass_word = "";
					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							mailserver = (string)dr.GetString(1);
							myaddress = (string)dr.GetString(2);
							sender_w = (string)dr.GetString(3);
							crd = dr.GetInt32(4);
							user_name = (string)dr.GetString(5);
							pass_word = (string)dr.GetString(6);
						}
						// データリーダーを閉じます。
						dr.Close();
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						eventeable = true;
						return;
					}
	
					//対象グループ情報取得
					string groupno = (string)dataGridView1.Rows[row].Cells[1].Value;
					//メッセージ情報取得
					string messageno = (string)dataGridView1.Rows[row].Cells[2].Value;
					// The message is looked up by the number taken from grid column 2, passed as a
					// string parameter.
					sql = "SELECT subject,makeday,body,object,insertflg,keyword,htmlflg,priority FROM tbl_message WHERE seq=@seq;";
					cmd = new FbCommand(sql, cn, trn);
					cmd.Parameters.Add("@seq", messageno);
					string subject = "";
					string body = "";
					int insertflg = 0;
					string keyword = "";
					int htmlflg = 0;
					string priority = "";
					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							subject = (string)dr.GetString(0);
							dr.GetString(1);
							body = (string)dr.GetString(2);
							dr.GetString(3);
							insertflg = dr.GetInt32(4);
							keyword = (string)dr.GetString(5);
							htmlflg = dr.GetInt32(6);
							priority = (string)dr.GetString(7);
						}
						// データリーダーを閉じます。
						dr.Close();
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error " + ex.ToString());
						cn.Close();
						cn = null;
						eventeable = true;
						return;
					}
					//添付ファイルデータを取得
					ArrayList files = new ArrayList();
					// Attachment paths are collected once per job and attached again to each
					// recipient's message.
					sql = "SELECT attachmentfile FROM tbl_attachment WHERE messageno=@messageno;";
					cmd = new FbCommand(sql, cn, trn);
					cmd.Parameters.Add("@messageno", messageno);
					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							string attachmentfile = (string)dr.GetString(0);
							files.Add(attachmentfile);
						}
						// データリーダーを閉じます。
						dr.Close();
					}
					catch(Exception ex)
					{
						MessageBox.Show("tbl_attachment read Error " + ex.ToString());
						cn.Close();
						cn = null;
						eventeable = true;
						return;
					}

					//宛先情報により配送先をセットして送信
					sql = "SELECT mail_address,name FROM tbl_recipient WHERE groupno=@groupno;";
					// Recipients of the job's group are read row by row, and each message is sent
					// while the reader is still open.
					cmd = new FbCommand(sql, cn, trn);
					cmd.Parameters.Add("@groupno", groupno);
					string mailaddr = "";
					string name = "";
					int mailcount = 0;
					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							if (!timereable)
								break;
							mailaddr = (string)dr.GetString(0);
							name = (string)dr.GetString(1);
							//メール本文に受信者の名前を挿入
							string body2 = "";
							// When insertflg > 0 every occurrence of keyword is replaced by the
							// recipient's name, e.g. keyword "##", body "Dear ##", name "A" gives
							// "Dear A". body itself stays the template, so each recipient starts
							// from the original text.
							if (insertflg > 0)
								body2 = body.Replace(keyword,name);
							else
								body2 = body;

							//指定されているメールアドレスにメッセージを送信
							try
							{
								//送信者の情報
								MailAddress from = new MailAddress(myaddress,sender_w,System.Text.Encoding.GetEncoding("iso-2022-jp"));
								//受信者情報
								MailAddress mailTo = new MailAddress(mailaddr);
								//Message The Email Itself
								MailMessage msg = new MailMessage(from,mailTo);
								//Your Subject
								msg.Subject = EnCD.utf8toiso2022(subject);
								// Subject and body go through EnCD.utf8toiso2022 and are tagged
								// with the iso-2022-jp encoding, as is the sender's display name.
								msg.SubjectEncoding = System.Text.Encoding.GetEncoding("iso-2022-jp");
								//Your Message
								msg.Body = EnCD.utf8toiso2022(body2);
								msg.BodyEncoding = System.Text.Encoding.GetEncoding("iso-2022-jp");
								// The body is sent as HTML only when htmlflg > 0.
								if (htmlflg > 0)
									msg.IsBodyHtml = true;

								msg.Priority = MailPriority.Normal;
								// Only the exact strings "High" and "Low" change the priority;
								// anything else, including an empty string, stays Normal.
								if (priority.Equals("High"))
									msg.Priority = MailPriority.High;
								if (priority.Equals("Low"))
									msg.Priority = MailPriority.Low;

								//添付ファイル取り込み
								for (int filecount = 0; filecount < files.Count ; filecount++)			// 添付ファイル登録
								{
									string attachmentname = (string)files[filecount];
									// Attachment opens the file by its stored path; if that
									// throws, control goes to the send-error handler below and the
									// whole run stops.
									Attachment outw = new Attachment(attachmentname);
									outw.NameEncoding = System.Text.Encoding.GetEncoding("iso-2022-jp");
									msg.Attachments.Add(outw);
								}


								//MailServer is the DNS hostname of your outgoing mail server
								SmtpClient cli = new SmtpClient(mailserver);
							
								// Only credential value 1 adds the user name and password, port
								// 587, SSL and a 10-second timeout; any other value keeps
								// SmtpClient's default port and timeout without credentials.
								if (crd == 1)		//要認証　Of Course，正しいアカウントとパスワードとする
								{
									cli.Credentials =
										new NetworkCredential(user_name, pass_word);
									cli.Port = 587;
									cli.EnableSsl=true;
									cli.Timeout=10000;

								}

								//Finally，send the message
								cli.Send(msg);
								// Disposing the message also releases the attachment streams
								// opened for this recipient.
								msg.Dispose();
								cli.Dispose();
							}
							catch(Exception ex)
							{
								// A send failure stops the run: both flags and the state box are
								// reset, the row stays "中" and yellow in the grid, and tbl_job
								// keeps its previous state, which the next refresh shows again.
								MessageBox.Show("Mail Send Error "+ ex.ToString());
								cn.Close();
								cn = null;
								eventeable = true;
								timereable = false;
								txt_state.Text  = "停止中";
								txt_state.BackColor = Color.DodgerBlue;
								return;
							}
							mailcount ++;
							toolStripStatusLabel1.Text = "jobno=" + jobno + " mail send count=" + mailcount;
							// Trial cap: after the tenth send mailcount is 10, 10 > 9 breaks the
							// loop, so a trial job sends at most ten messages.
							if ((mode.Equals("trial")) && (mailcount > 9))
								break;
						}
						// データリーダーを閉じます。
						dr.Close();
					}
					catch(Exception ex)
					{
						MessageBox.Show("tbl_recipient read Error" + ex.ToString());
						cn.Close();
						cn = null;
						eventeable = true;
						timereable = false;
						txt_state.Text  = "停止中";
						txt_state.BackColor = Color.DodgerBlue;
						return;
					}

					//送信済データをDBに書き込み、ウィンドウに表示

					//tbl_jobの書換え
					trn.Dispose();
					// Whether the recipient loop ran out, broke on stop or hit the trial cap, the
					// row is marked "済" with the number of messages actually sent.
					dataGridView1.Rows[row].Cells[3].Value = "済";

					DateTime dtf = DateTime.Now;
					string  ed = dtf.ToString();
					dataGridView1.Rows[row].Cells[4].Value = st;
					dataGridView1.Rows[row].Cells[5].Value = ed;
					dataGridView1.Rows[row].Cells[6].Value = mailcount.ToString();
					for (int n=0; n < 9; n++)
						dataGridView1.Rows[row].Cells[n].Style.BackColor = Color.White;

					// Sets terminate to the same "済" the grid shows, so the next refresh loads the
					// job as done and the due check skips it; mailcount is spliced in as an
					// integer, the other values are parameters.
					string sqltr = "UPDATE tbl_job" +
						" SET terminate='" + "済" +
						"',starttime=@starttime" + 
						",endtime=@endtime" + 
						",sendcount=" + mailcount + 
						" WHERE jobno=@jobno;";

					try
					{	
						// Reuses the last command object by replacing its text and parameters.
						cmd.CommandText = sqltr;
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@starttime", st);
						cmd.Parameters.Add("@endtime", ed);
						cmd.Parameters.Add("@jobno", jobno);
						cmd.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data update Error" + ex.ToString());
						cn.Close();
						cn = null;
						eventeable = true;
						return;
					}

				}

			}
			// The connection opened before the row loop is closed once, after all due rows have
			// been handled.
			cn.Close();
			cn = null;
			eventeable = true;
		}

		/// <summary>
		/// Activated fires on first show and whenever the window regains focus, e.g. after a child
		/// form is closed, so the grid picks up jobs created or changed there.
		/// </summary>
		private void main_Activated(object sender, System.EventArgs e)
		{
			refresh();

		}

		/// <summary>
		/// Clears the grid and reloads every tbl_job row in the column order the other handlers
		/// rely on; a read error leaves the rows added so far.
		/// </summary>
		private void refresh()
		{
			dataGridView1.Rows.Clear();

			DB dbf = new DB(Application.StartupPath);
			if (dbf == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection cn = dbf.DBopen();
			string sql = "SELECT jobno,accountno,groupno,messageno,terminate,starttime,endtime,sendcount,reserve,reservetime FROM tbl_job;";

			FbTransaction trn = cn.BeginTransaction();

			FbCommand cmd = new FbCommand(sql, cn, trn);
			try
			{
				//データベースからデータリーダーを取得
				FbDataReader dr = cmd.ExecuteReader();
				while (dr.Read()) 
				{
					int jobno = dr.GetInt32(0);
					dr.GetInt32(1);
					int groupno = dr.GetInt32(2);
					int messageno = dr.GetInt32(3);
					string terminatew = (string)dr.GetString(4);
					string starttime = (string)dr.GetString(5);
					string endtime = (string)dr.GetString(6);
					int sendcount = dr.GetInt32(7);
					int reservew = dr.GetInt32(8);
					string reservetimew = (string)dr.GetString(9);

					string[] strw = new string[9];
					strw[0] = jobno.ToString();
					strw[1] = groupno.ToString();
					strw[2] = messageno.ToString();
					strw[3] = terminatew;
					strw[4] = starttime;
					strw[5] = endtime;
					strw[6] = sendcount.ToString();
					// The stored reserve integer becomes the flag text: above 0 gives "あり", 0 or
					// below gives "なし"; timer1_Tick compares these exact strings.
					string reserveflg = "なし";
					if (reservew > 0)
						reserveflg = "あり";
					strw[7] = reserveflg;
					strw[8] = reservetimew;
					dataGridView1.Rows.Add(strw);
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
		/// Deletes the tbl_job row for each selected grid row, by the job number in column 0, and
		/// removes the grid row only after its DELETE succeeds; the first failure stops, and rows
		/// already deleted stay deleted.
		/// </summary>
		private void btn_delete_Click(object sender, System.EventArgs e)
		{
			string jobno = "";

			// SelectionMode is left at its default, so SelectedRows counts only rows picked
			// through the row header; selecting single cells leaves the count at 0 and shows this
			// message.
			if (dataGridView1.SelectedRows.Count < 1)
			{
				MessageBox.Show( "項目が選択されていません。","エラー" );
				return;
			}
			//セレクトモードにより、行単位か単独セル単位か決定
			DB dbf = new DB(Application.StartupPath);
			if (dbf == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection cn = dbf.DBopen();
			FbCommand cmd = cn.CreateCommand();
			string sqltr = "";
			foreach(DataGridViewRow row in dataGridView1.SelectedRows)
			{
				jobno = (string)row.Cells[0].Value;

				//オンラインのテーブルを消去
				sqltr = "DELETE FROM tbl_job" +
					" WHERE jobno=@jobno;";

				cmd.CommandText = sqltr;
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@jobno", jobno);
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					MessageBox.Show("Data delete Error " + ex.ToString());
					cn.Close();
					cn = null;
					return;
				}
				dataGridView1.Rows.Remove(row);
			}
			cn.Close();
			cn = null;
		}

		private void 配布DToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		
			Form frm_pass = new F_dis_pass();

			frm_pass.Show();		
	
		}

		private void btn_JobNew_Click(object sender, System.EventArgs e)
		{
			Form frm = new F_mess_manage(this);

			frm.Show();	
		}

		private void 目次ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			//ヘルプファイルを読む
			Help.ShowHelp(this, Path.Combine(Application.StartupPath, "anymail3.chm"));
		}

		/// <summary>
		/// Uses the ids that main_Load read from tbl_distribute.
		/// </summary>
		private void ライセンス更新LToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Form frm_l = new F_license(id[0], id[1], id[2], id[3]);

			frm_l.Show();		
	
		}

		private void exportEToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			StreamWriter sw;
			string tab = "\t";

			DialogResult result =  MessageBox.Show ("データベースの全データを外部ファイルに出力します。出力ファイルはanymail4dbdata.datという名称でデスクトップに作成されます。","確認",MessageBoxButtons.OKCancel,MessageBoxIcon.Information);
			if (result == DialogResult.Cancel)
				return;

			Cursor.Current = Cursors.WaitCursor;

			//デスクトップにファイルを作成
			string sw_path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			try
			{
				// 書き込むファイルを新規作成する
                string fw_path = sw_path + "\\anymail4dbdata.dat";
				// The file is overwritten, not appended, and written as shift_jis, the same
				// encoding the import handler reads with; a return inside this block still closes
				// the writer, leaving the lines written so far.
				using (sw = new StreamWriter(fw_path, false, Encoding.GetEncoding("shift_jis")))
				{

					string dtxt = "/*" + "\tversion\t" + version;
					sw.WriteLine(dtxt);

					//DBオープン
					DB dbf = new DB(Application.StartupPath);
					if (dbf == null)
					{
						MessageBox.Show("data base open error");
						return;
					}
					FbConnection cn = dbf.DBopen();
					//baseinfoテーブルの読み込み
					dtxt = "/*" + tab + "tbl" + tab + "baseinfo";
					sw.WriteLine(dtxt);

					string sql = "SELECT seq,smtp_server,my_mail_address,sender,credential,user_name,pass_word FROM tbl_baseinfo;";

					FbTransaction trn = cn.BeginTransaction();

					FbCommand cmd = new FbCommand(sql, cn, trn);

					int seq = 0;
					string smtp_server = "";
					string my_mail_address = "";
					string sender_w = "";
					int credential = 0;
					string user_name = "";
					string pass_word = "";

					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							seq = dr.GetInt32(0);
							smtp_server = dr.GetString(1);
							my_mail_address = dr.GetString(2);
							sender_w = dr.GetString(3);
							credential = dr.GetInt32(4);
							user_name = dr.GetString(5);
							pass_word = dr.GetString(6);

							// All seven columns are written; on import the first field is skipped
							// and the row is inserted with seq 1.
							sw.WriteLine(seq + tab + smtp_server + tab + my_mail_address 
								+ tab + sender_w + tab + credential.ToString() + tab + user_name + tab + pass_word);
						}
						// データリーダーを閉じます。
						dr.Close();
						// The "*" line closes a section; on import it is where the attachment and
						// job generators are reset.
						sw.WriteLine("*");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						return;
					}

					//recip_groupテーブルの読み込み
					dtxt = "/*" + tab + "tbl" + tab + "recip_group";
					sw.WriteLine(dtxt);

					sql = "SELECT seq,name,cnt FROM tbl_recip_group;";

					cmd = new FbCommand(sql, cn, trn);

					string name = "";
					int cnt = 0;

					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							seq = dr.GetInt32(0);
							name = dr.GetString(1);
							cnt = dr.GetInt32(2);

							sw.WriteLine(seq + tab + name + tab + cnt);
						}
						// データリーダーを閉じます。
						dr.Close();
						sw.WriteLine("*");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						return;
					}

					//recipientテーブルの読み込み
					dtxt = "/*" + tab + "tbl" + tab + "recipient";
					sw.WriteLine(dtxt);

					sql = "SELECT mail_address,name,groupno FROM tbl_recipient;";

					cmd = new FbCommand(sql, cn, trn);

					string mail_address = "";
					string name_w = "";
					int groupno = 0;

					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							mail_address = dr.GetString(0);
							name_w = dr.GetString(1);
							groupno = dr.GetInt32(2);

							sw.WriteLine(mail_address + tab + name_w + tab + groupno);
						}
						// データリーダーを閉じます。
						dr.Close();
						sw.WriteLine("*");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						return;
					}

					//messageテーブルの読み込み
					dtxt = "/*" + tab + "tbl" + tab + "message";
					sw.WriteLine(dtxt);

					sql = "SELECT seq,subject,makeday,body,object,insertflg,keyword,htmlflg,priority FROM tbl_message;";

					cmd = new FbCommand(sql, cn, trn);

					string subject_w = "";
					string makeday = "";
					string body = "";
					string object_w = "";
					int insertflg = 0;
					string keyword = "";
					int htmlflg = 0;
					string priority = "";

					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							seq = dr.GetInt32(0);
							subject_w = dr.GetString(1);
							makeday = dr.GetString(2);
							body = dr.GetString(3);
							object_w = dr.GetString(4);
							insertflg = dr.GetInt32(5);
							keyword = dr.GetString(6);
							htmlflg = dr.GetInt32(7);
							priority = dr.GetString(8);

							// The message header line carries eight fields without the body: seq,
							// subject, makeday, object, insertflg, keyword, htmlflg, priority. The
							// body follows between its own marker lines, so multi-line text
							// survives line-by-line reading.
							sw.WriteLine(seq + tab + subject_w + tab + makeday + tab + object_w + tab 
								+ insertflg + tab + keyword + tab + htmlflg + tab + priority);
							sw.WriteLine("|=&&&=|");
							sw.WriteLine(body);
							sw.WriteLine("|=%%%=|");

						}
						// データリーダーを閉じます。
						dr.Close();
						sw.WriteLine("*");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						return;
					}

					//signテーブルの読み込み
					dtxt = "/*" + tab + "tbl" + tab + "sign";
					sw.WriteLine(dtxt);

					sql = "SELECT seq,name,contents FROM tbl_sign;";

					cmd = new FbCommand(sql, cn, trn);

					string contents = "";

					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							seq = dr.GetInt32(0);
							name_w = dr.GetString(1);
							contents = dr.GetString(2);

							// The trailing tab makes this header split into three fields, the last
							// empty, which matches the three-slot buffer used on import; contents
							// follows between marker lines.
							sw.WriteLine(seq + tab + name_w + tab);
							sw.WriteLine("|=<<<=|");
							sw.WriteLine(contents);
							sw.WriteLine("|=>>>=|");
						}
						// データリーダーを閉じます。
						dr.Close();
						sw.WriteLine("*");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						return;
					}
					//attachmentテーブルの読み込み
					dtxt = "/*" + tab + "tbl" + tab + "attachment";
					sw.WriteLine(dtxt);

					sql = "SELECT seq,messageno,attachmentfile FROM tbl_attachment;";

					cmd = new FbCommand(sql, cn, trn);

					string attachmentfile = "";
					int messageno = 0;

					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							seq = dr.GetInt32(0);
							messageno = dr.GetInt32(1);
							attachmentfile = dr.GetString(2);

							// seq is kept so import can set the attachment generator to the
							// highest value read.
							sw.WriteLine(seq + tab + messageno + tab + attachmentfile);
						}
						// データリーダーを閉じます。
						dr.Close();
						sw.WriteLine("*");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						return;
					}
					//jobテーブルの読み込み
					dtxt = "/*" + tab + "tbl" + tab + "job";
					sw.WriteLine(dtxt);

					sql = "SELECT jobno,accountno,groupno,messageno,terminate,starttime,endtime,sendcount,reserve,reservetime FROM tbl_job;";

					cmd = new FbCommand(sql, cn, trn);

					int jobno = 0;
					int accountno = 0;
					string terminate = "";
					string starttime = "";
					string endtime = "";
					int sendcount = 0;
					int reserve = 0;
					string reservetime = "";

					try
					{
						//データベースからデータリーダーを取得
						FbDataReader dr = cmd.ExecuteReader();
						while (dr.Read()) 
						{
							jobno = dr.GetInt32(0);
							accountno = dr.GetInt32(1);
							groupno = dr.GetInt32(2);
							messageno = dr.GetInt32(3);
							terminate = dr.GetString(4);
							starttime = dr.GetString(5);
							endtime = dr.GetString(6);
							sendcount = dr.GetInt32(7);
							reserve  = dr.GetInt32(8);
							reservetime = dr.GetString(9);

							// Ten fields in the same order as the INSERT the import handler builds
							// for tbl_job.
							sw.WriteLine(jobno + tab + accountno + tab + groupno + tab + messageno + tab 
								+ terminate + tab + starttime + tab + endtime + tab + sendcount.ToString() 
								+ tab + reserve.ToString() + tab + reservetime);
						}
						// データリーダーを閉じます。
						dr.Close();
						sw.WriteLine("*");
					}
					catch(Exception ex)
					{
						MessageBox.Show("Data read Error" + ex.ToString());
						cn.Close();
						cn = null;
						return;
					}
					//DBを閉じる
					cn.Close();
					cn = null;

				}

			}

			// 出力でExceptionが発生した場合
			catch (System.Exception ex)
			{
				// メッセージを表示する
				MessageBox.Show("ファイル書込みエラー " + ex.ToString());
				// On any write error the cursor is reset and no success message is shown; the file
				// may hold only part of the data.
				Cursor.Current = Cursors.Default;
				return;
			}
			Cursor.Current = Cursors.Default;
			MessageBox.Show("テキストファイルが作成されました。","正常終了",MessageBoxButtons.OK,MessageBoxIcon.Information);

		}

		/// <summary>
		/// Restores the export file in a single transaction that is committed only after the last
		/// line is read; any exception shows a message and closes the connection without reaching
		/// Commit.
		/// </summary>
		private void inportIToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DialogResult result =  MessageBox.Show ("この操作を行うと、システムのデータベースがすべて置き換えられます。よろしいですか","確認",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
			if (result == DialogResult.Cancel)
				return;

			StreamReader sr;
			char tabw = '\t';
			Cursor.Current = Cursors.WaitCursor;

			DB dbf = new DB(Application.StartupPath);
			if (dbf == null)
			{
				MessageBox.Show("data base open error");
				return;
			}
			FbConnection cn = dbf.DBopen();
			FbTransaction trn = cn.BeginTransaction();
			FbCommand cmd;
			string sqltr = "";
			string tbln = "";

			int maxseq_attc = 0;
			int maxseq_job = 0;
			//一般文字列格納用
			string strw = "";
			string strw2 = "";
			//INSERT文のパラメータ値
			string[] prm = new string[0];

			// strmess and strsign hold the header fields of the current message or sign record.
			// strmessecount or strsigncount equal to 2 means body lines are being collected, 9
			// means the body is finished; messecount or signcount equal to 1 means a header has
			// been captured and is waiting for its body.
			string[] strmess = new string[9];
			int strmessecount = 0;
			int messecount = 0;

			string[] strsign = new string[3];
			int strsigncount = 0;
			int signcount = 0;

			//デスクトップのファイルを読み込む
			string sw_path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			try
			{
                string fw_path = sw_path + "\\anymail4dbdata.dat";

				string srw;
				string[] ar;

				// 読み込むファイルを開く
				using (sr = new StreamReader(fw_path, Encoding.GetEncoding("shift_jis")))
				{
					while ((srw = sr.ReadLine()) != null)
					{
						ar = srw.Split(tabw);
						if (ar[0].Equals("/*"))								//コメント行と考えます
						{
							if (ar[1].Equals("version"))
							{
								string verw = (string)ar[2];
								continue;
							}
							else if (ar[1].Equals("tbl"))			//テーブル名の読込
							{
								tbln = ar[2];
								if (Array.IndexOf(importtables, tbln) >= 0)
								{
									sqltr = "DELETE FROM tbl_" + tbln + ";";		//テーブルを消去
									cmd = new FbCommand(sqltr, cn, trn);
									cmd.ExecuteNonQuery();
								}
								continue;
							}
						}
						// End of a section: for attachment and job the generator is set to the
						// highest seq inserted, e.g. seqs 3, 7 and 5 give SET GENERATOR ATTACH TO
						// 7; with no rows it is set to 0.
						if (ar[0].Equals("*"))				//テーブルデータ読込完了
						{
							if (tbln.Equals("attachment"))			//insert後テーブルのgen値をmax(seq)にセット
							{
								strw = "SET GENERATOR ATTACH TO " + maxseq_attc + ";";
								prm = new string[0];
								cmd = new FbCommand(strw, cn, trn);
								cmd.ExecuteNonQuery();
							}
							if (tbln.Equals("job"))					//insert後テーブルのgen値をmax(seq)にセット
							{
								strw = "SET GENERATOR JOBNO TO " + maxseq_job + ";";
								prm = new string[0];
								cmd = new FbCommand(strw, cn, trn);
								cmd.ExecuteNonQuery();
							}
						}
						else			//DATA
						{
							//メッセージセットデータの場合複数行を改行でつないでまとめてINSERTする
							if (ar[0].Equals("|=&&&=|"))
							{
								// Start of a message body: the buffer is cleared and collection
								// mode is switched on.
								strw2 = null;
								strmessecount = 2;
								continue;
							}
							// End of a message body: builds the INSERT with the body as the fourth
							// value (@p3), then falls through. strmessecount 9 skips collection,
							// and because messecount is 1 the line reaches the final branch, which
							// runs the insert and resets the counters.
							if (ar[0].Equals("|=%%%=|"))
							{
								strw = "INSERT INTO tbl_message (seq,subject,makeday,body,object,insertflg,keyword,htmlflg,priority) VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8);";
								prm = new string[] { strmess[0], strmess[1], strmess[2], strw2, strmess[3], strmess[4], strmess[5], strmess[6], strmess[7] };

								strmessecount = 9;
							}
							if (strmessecount == 2)
							{
								// Joins body lines with Environment.NewLine without a leading
								// break, e.g. lines "a" and "b" become "a\r\nb".
								strw2 = (strw2 == null) ? srw : strw2 + Environment.NewLine + srw;
								continue;
							}
							if (ar[0].Equals("|=<<<=|"))
							{
								strw2 = null;
								strsigncount = 2;
								continue;
							}
							if (ar[0].Equals("|=>>>=|"))
							{
								strw = "INSERT INTO tbl_sign (seq,name,contents) VALUES(@p0,@p1,@p2);";
								prm = new string[] { strsign[0], strsign[1], strw2 };
								strsigncount = 9;
							}
							if (strsigncount == 2)
							{
								strw2 = (strw2 == null) ? srw : strw2 + Environment.NewLine + srw;
								continue;
							}

							if (tbln.Equals("baseinfo"))
							{
								// seq is fixed at 1 and the exported seq in ar[0] is skipped;
								// every value, credential included, is passed as a string
								// parameter.
								strw = "INSERT INTO tbl_baseinfo (seq,smtp_server,my_mail_address,sender,credential,user_name,pass_word) VALUES(1,@p0,@p1,@p2,@p3,@p4,@p5);";
								prm = new string[] { ar[1], ar[2], ar[3], ar[4], ar[5], ar[6] };
							}
							if (tbln.Equals("recip_group"))
							{
								strw = "INSERT INTO tbl_recip_group (seq,name,cnt) VALUES(@p0,@p1,@p2);";
								prm = new string[] { ar[0], ar[1], ar[2] };
							}
							if (tbln.Equals("recipient"))
							{
								strw = "INSERT INTO tbl_recipient (mail_address,name,groupno) VALUES(@p0,@p1,@p2);";
								prm = new string[] { ar[0], ar[1], ar[2] };
							}
							// The first data line of a message or sign record is its header and is
							// only stored here; setting the counter to 1 sends later lines of the
							// record to the final branch.
							if (tbln.Equals("message") && messecount == 0)
							{
								// Copies as many fields as the line has; the eight-field message
								// header fits the nine-slot buffer.
								for (int i=0; i < ar.Length ; i++)
									strmess[i] = ar[i];
								messecount = 1;
							}
							else if (tbln.Equals("sign") && signcount == 0)
							{
								for (int i=0; i < ar.Length ; i++)
									strsign[i] = ar[i];
								signcount = 1;
							}
							else
							{
								if (tbln.Equals("attachment"))
								{
									strw = "INSERT INTO tbl_attachment (seq,messageno,attachmentfile) VALUES(@p0,@p1,@p2);";
									prm = new string[] { ar[0], ar[1], ar[2] };
									// int.Parse throws on a non-numeric seq, which abandons the
									// whole import before Commit.
									int max_attc = int.Parse(ar[0]);
									if (max_attc > maxseq_attc)
										maxseq_attc = max_attc;
								}
								if (tbln.Equals("job"))
								{
									strw = "INSERT INTO tbl_job (jobno,accountno,groupno,messageno,terminate,starttime,endtime,sendcount,reserve,reservetime) VALUES(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9);";
									prm = new string[] { ar[0], ar[1], ar[2], ar[3], ar[4], ar[5], ar[6], ar[7], ar[8], ar[9] };
									int max_job = int.Parse(ar[0]);
									if (max_job > maxseq_job)
										maxseq_job = max_job;
								}
								// One insert path for every table: strw and prm were set by the
								// branches above and each value becomes a string parameter @p0,
								// @p1 and so on. Resetting both counters makes the next message or
								// sign line be read as a new header.
								cmd = new FbCommand(strw, cn, trn);
								for (int pi=0; pi < prm.Length ; pi++)
									cmd.Parameters.Add("@p" + pi, prm[pi]);
								cmd.ExecuteNonQuery();
								messecount = 0;
								signcount = 0;
							}
						}
					}
				}
				// Commit is reached only after the whole file has been read and every statement
				// has succeeded.
				trn.Commit();
			}
			catch(Exception ex)
			{
				MessageBox.Show("エラー " + ex.ToString());
				cn.Close();
				cn = null;
				Cursor.Current = Cursors.Default;
				return;
			}
			cn.Close();
			cn = null;
			Cursor.Current = Cursors.Default;
		
		}

	}
}
