/*
 * Maintains the embedded Firebird database file maildb3.fdb, kept in the application's startup
 * folder: it creates or drops the whole file, rebuilds single tables, and builds and seeds a
 * distribution table. Each handler builds its connection settings separately with the same
 * embedded server type, user and path. Table work goes through DBopen, which adds the UNICODE_FSS
 * charset and returns null after showing an error, so callers must check for null and close what
 * they get. The database file must exist before any table button can succeed. Progress and
 * non-fatal errors go to the list box, while table-creation failures show a message box and stop
 * the handler.
 */
using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace AnyMail3
{
    public partial class DBinit : Form
    {

        /// <summary>
        /// Every handler combines this name with Application.StartupPath, so the file always sits
        /// next to the executable, for example a startup folder D:\Tool gives D:\Tool\maildb3.fdb;
        /// changing it here moves create, open and drop together.
        /// </summary>
        private static String DBname = "maildb3.fdb";
        /// <summary>
        /// Holds the constructor argument; it is only read in the constructor to decide which
        /// buttons to disable.
        /// </summary>
        private String mode;

        public DBinit(String inmode)
        {


            // InitializeComponent must run before the mode check because it creates the buttons
            // that the check disables; reversing the order would dereference null fields.
            InitializeComponent();
            mode = inmode;
            //体験版では初期化すると設定ファイルを読んでNGになるので
            //ボタンを使用不可に
            if ((mode.Equals("trial")) || (mode.Equals("permit")))
            {
                // The comparison is exact and case-sensitive, so "Trial" leaves these buttons
                // enabled, and a null mode throws on Equals. Per-table creation stays available in
                // every mode.
                btn_DBcreate.Enabled = false;
                btn_dbdrop.Enabled = false;
                btn_disttbl_create.Enabled = false;

            }
        }
        /// <summary>
        /// Returns an open connection, or null after showing the exception in a message box;
        /// callers own the returned connection and close it themselves.
        /// </summary>
        private FbConnection DBopen()
        {
            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            // The embedded server is selected, so the database file is opened in-process
            // with no separate Firebird service. Create and drop use the same setting, so all
            // three must stay in step.
            cs.ServerType = FbServerType.Embedded;
            cs.UserID = "SYSDBA";
            cs.Database = System.IO.Path.Combine(Application.StartupPath, DBname);
            // Only this helper sets a charset; the create and drop handlers leave it out, while
            // every text column declared below names UNICODE_FSS itself.
            cs.Charset = "UNICODE_FSS";

            FbConnection con = new FbConnection(cs.ToString());
            try
            {
                con.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show("DBopen Error" + ex.ToString());
                // Setting null is the only failure signal callers receive, since the exception is
                // consumed here.
                con = null;
            }

            return con;
        }

        /// <summary>
        /// Recreates the database file after confirmation. For an OKCancel box, closing the dialog
        /// or pressing Escape also returns Cancel, so only an explicit OK proceeds.
        /// </summary>
        private void btn_DBcreate_Click(object sender, EventArgs e)
        {
            //DB削除確認ダイアログ
            DialogResult result = MessageBox.Show(
                "データベースを新規に作り直します。今までのデータは破棄されます。よろしいですか",
                "注意",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Exclamation);

            //[NO]の場合は何もしない
            if (result == DialogResult.Cancel)
            {
                return;
            }

            // This box is modal, so creation starts only after the user dismisses it.
            MessageBox.Show("データベース作成開始します。", "情報");
            //----------------
            //DBオープン　クローズもない
            //----------------

            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            cs.ServerType = FbServerType.Embedded;
            cs.UserID = "SYSDBA";
            cs.Database = System.IO.Path.Combine(Application.StartupPath, DBname);

            try
            {
                // A failure here, such as a file that cannot be created at that path, is written
                // to the list box. The success message is then skipped. An existing file is
                // replaced, as the dialog says.
                FbConnection.ClearAllPools();
                FbConnection.CreateDatabase(cs.ToString(), overwrite: true);
            }
            catch (Exception con)
            {

                // The error goes to the list box rather than a dialog, and the early return skips
                // the success message below.
                listBox1.Items.Add("DB作成エラー:"+con.ToString());
                return;
            }
                // Reached only when CreateDatabase returned without throwing.
                MessageBox.Show("DBが作成されました。", "おめでとう");
        }

        //テーブルを作成する
        private void btn_tblcreate_Click(object sender, EventArgs e)
        {
            //
            //受信者情報グル－プ
            //
            String tblnm = "tbl_recip_group";
            // The table is chosen by exact match of the combo text against each name in turn; at
            // most one block runs, and text matching no block, including tbl_distribute, does
            // nothing here. Each block opens and closes its own connection.
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("受信者グループテーブル作成start");
                // A null connection means DBopen already showed the error; returning ends the
                // whole handler, which loses nothing since only one block matches.
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                    
                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Dropping first makes a rerun rebuild the table empty, discarding its rows.
                    // On a fresh database the table is missing, so this fails, is logged, and
                    // creation still continues.
                    String sql = "DROP TABLE " + tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm + " 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+ tblnm +" (";
                    // seq is the primary key, so inserts with a repeated seq are rejected by the
                    // database.
                    sql = sql + "seq INTEGER NOT NULL PRIMARY KEY,";
                    sql = sql + " name VARCHAR(512) character set UNICODE_FSS,";
                    sql = sql + " cnt INTEGER);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    // A create failure closes the connection and returns, so the success line
                    // below is never logged for a failed table.
                    MessageBox.Show( tblnm + " table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                // Logged only after CREATE TABLE succeeded.
                listBox1.Items.Add(tblnm + " table作成成功");
                con.Close();
                con = null;
            }


            //
            //受信者情報
            //
            tblnm = "tbl_recipient";
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("受信者テーブル作成start");
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                    

                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Same drop-then-create pattern as the group table; a failed drop is logged
                    // and ignored.
                    String sql = "DROP TABLE "+tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm+ " 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+tblnm+" (";
                    // No key or NOT NULL is declared in this table, so duplicate addresses and
                    // empty rows are accepted.
                    sql = sql + "mail_address VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " name VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " groupno INTEGER);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    // Failure closes the connection and ends the handler.
                    MessageBox.Show( tblnm+ " table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                listBox1.Items.Add(tblnm+" table作成成功");
                con.Close();
                con = null;
            }


            //
            //基本情報
            //
            tblnm = "tbl_baseinfo";
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("基本情報テーブル作成start");
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                    
                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Dropping discards any stored settings rows before the table is rebuilt.
                    String sql = "DROP TABLE "+tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm + " 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+tblnm+" (";
                    // seq is a plain column here, not a key, so nothing in the schema limits the
                    // table to one row.
                    sql = sql + "seq INTEGER,";
                    sql = sql + " smtp_server VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " portno INTEGER,";
                    sql = sql + " my_mail_address VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " sender VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " credential INTEGER,";
                    sql = sql + " user_name VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " pass_word VARCHAR(256) character set UNICODE_FSS);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    // Failure closes the connection and ends the handler.
                    MessageBox.Show(tblnm+" table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                listBox1.Items.Add(tblnm + " table作成成功");
                con.Close();
                con = null;
            }


            //
            //メッセージ
            //
            tblnm = "tbl_message";
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("メッセージテーブル作成start");
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                    
                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Same drop-then-create pattern; the first run always logs a drop failure.
                    String sql = "DROP TABLE "+tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm+" 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+tblnm+" (";
                    // seq is the primary key; body is a text BLOB (SUB_TYPE 1), so its length is
                    // not capped like the VARCHAR columns, and makeday is stored as text rather
                    // than a date type.
                    sql = sql + "seq INTEGER NOT NULL PRIMARY KEY,";
                    sql = sql + " subject VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " makeday VARCHAR(64) character set UNICODE_FSS,";
                    sql = sql + " body BLOB SUB_TYPE 1 character set UNICODE_FSS,";
                    sql = sql + " object VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " insertflg INTEGER,";
                    sql = sql + " keyword VARCHAR(256) character set UNICODE_FSS,";
                    sql = sql + " htmlflg INTEGER,";
                    sql = sql + " priority VARCHAR(8) character set UNICODE_FSS);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    // Failure closes the connection and ends the handler.
                    MessageBox.Show(tblnm +" table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                listBox1.Items.Add(tblnm +" table作成成功");
                con.Close();
                con = null;
            }


            //
            //メッセージ添付
            //
            tblnm = "tbl_attachment";
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("添付ファイルテーブル作成start");
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                   
                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Same drop-then-create pattern; a missing table only produces a log line.
                    String sql = "DROP TABLE "+tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm+ " 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+tblnm+" (";
                    sql = sql + "seq INTEGER NOT NULL PRIMARY KEY,";
                    // messageno is NOT NULL, so every attachment row must name a message number.
                    sql = sql + " messageno INTEGER NOT NULL,";
                    sql = sql + " attachmentfile VARCHAR(512) character set UNICODE_FSS);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(tblnm+ " table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                // Success is logged before the generator steps; a later generator failure only
                // adds a list line and does not undo the table.
                listBox1.Items.Add(tblnm + " table作成成功");


                //
                //generator ATTACH
                //
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Dropping and recreating the generator restarts the sequence: Firebird starts
                    // a new generator at 0, so numbering begins again alongside the now-empty
                    // table. The drop fails on a first run and is only logged.
                    String sql = "DROP GENERATOR ATTACH;";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                    listBox1.Items.Add("DROP GENERATOR ATTACH");
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add("GENERATOR 削除失敗---初回は必ず表示" + ex.ToString());
                }

                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE GENERATOR ATTACH;";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    // This line is reached only after ExecuteNonQuery succeeded, so it confirms
                    // creation.
                    listBox1.Items.Add("CREATE GENERATOR ATTACH");
                    cmd.Dispose();
                    cmd = null;

                }
                catch (Exception ex)
                {
                    listBox1.Items.Add("GENERATOR 作成失敗　" + ex.ToString());
                }

                // Closes the connection on both the success and the generator-failure paths of
                // this block.
                con.Close();
                con = null;
            }


            //
            //  署名
            //
            tblnm = "tbl_sign";
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("署名テーブル作成start");
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                    

                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Same drop-then-create pattern; existing rows are discarded.
                    String sql = "DROP TABLE "+tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm+" 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+tblnm+" (";
                    // seq is the primary key; contents allows up to 2048 characters.
                    sql = sql + "seq INTEGER NOT NULL PRIMARY KEY,";
                    sql = sql + " name VARCHAR(128) character set UNICODE_FSS,";
                    sql = sql + " contents VARCHAR(2048) character set UNICODE_FSS);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(tblnm+ " table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                listBox1.Items.Add(tblnm + " table作成成功");
                con.Close();
                con = null;
            }

            //
            //  送信ジョブ
            //
            tblnm = "tbl_job";
            // Besides the table, this block also rebuilds the JOBNO generator.
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("送信ジョブテーブル作成start");
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                    

                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "DROP TABLE "+tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm+" 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+tblnm+" (";
                    // jobno is the primary key; start, end and reserve times are kept as VARCHAR
                    // text of 20 or 32 characters rather than timestamp types.
                    sql = sql + "jobno INTEGER NOT NULL PRIMARY KEY,";
                    sql = sql + " accountno INTEGER,";
                    sql = sql + " groupno INTEGER,";
                    sql = sql + " messageno INTEGER,";
                    sql = sql + " terminate VARCHAR(20) character set UNICODE_FSS,";
                    sql = sql + " starttime VARCHAR(20) character set UNICODE_FSS,";
                    sql = sql + " endtime VARCHAR(32) character set UNICODE_FSS,";
                    sql = sql + " sendcount INTEGER,";
                    sql = sql + " reserve INTEGER,";
                    sql = sql + " reservetime VARCHAR(20) character set UNICODE_FSS);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    // Unlike the other blocks, the success line is written inside the try, right
                    // after ExecuteNonQuery returns.
                    listBox1.Items.Add(tblnm + " table作成成功");
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(tblnm + " table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                //
                //generator をつくる
                //
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Dropping and recreating JOBNO restarts the generator at 0, matching the
                    // emptied job table; the drop fails on a first run and is only logged.
                    String sql = "DROP GENERATOR JOBNO;";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                    listBox1.Items.Add("DROP GENERATOR JOBNO");
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add("GENERATOR 削除失敗---初回は必ず表示" + ex.ToString());
                }

                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE GENERATOR JOBNO;";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    // Logged only when CREATE GENERATOR succeeded; a failure goes to the catch
                    // below and the block still closes the connection.
                    listBox1.Items.Add("CREATE GENERATOR JOBNO");
                    cmd.Dispose();
                    cmd = null;

                }
                catch (Exception ex)
                {
                    listBox1.Items.Add("GENERATOR 作成失敗　" + ex.ToString());
                }

                // Closes the connection whether or not the generator steps succeeded.
                con.Close();
                con = null;
            }

            //
            //  運用状態
            //
            tblnm = "tbl_runstate";
            if (cmb_tbl.Text.Equals(tblnm))
            {
                listBox1.Items.Add("運用状態テーブル作成start");
                FbConnection con = DBopen();
                if (con == null)
                {
                    return ;
                }
                    

                //既存テーブル削除
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    // Same drop-then-create pattern; the first run logs a drop failure.
                    String sql = "DROP TABLE "+tblnm;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    listBox1.Items.Add(tblnm+" 削除失敗---初回は必ず表示" + ex.ToString());
                }

                //テーブル作成
                try
                {
                    FbCommand cmd = con.CreateCommand();
                    String sql = "CREATE TABLE "+tblnm+" (";
                    // No primary key is declared, so several rows with the same seq can exist.
                    sql = sql + "seq INTEGER NOT NULL,";
                    sql = sql + " mode INTEGER NOT NULL,";
                    sql = sql + " runjobno INTEGER);";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    // Failure closes the connection and ends the handler.
                    MessageBox.Show( tblnm +" table create Error" + ex.ToString());
                    con.Close();
                    con = null;
                    return ;
                }

                listBox1.Items.Add(tblnm + " table作成成功");
                con.Close();
                con = null;
            }

        }

        /// <summary>
        /// Deletes the whole database file. Unlike creation, no confirmation dialog is shown, so
        /// the drop runs as soon as the button is clicked.
        /// </summary>
        private void btn_dbdrop_Click(object sender, EventArgs e)
        {
            //-------------------
            //dropするとconnectionは使えなくなるよ
            //-------------------

            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            cs.ServerType = FbServerType.Embedded;
            cs.UserID = "SYSDBA";
            cs.Database = System.IO.Path.Combine(Application.StartupPath, DBname);

            try
            {
                // Dropping removes the database file. The connections that were closed stay
                // attached in the pool until it is cleared, so it is cleared first.
                FbConnection.ClearAllPools();
                // DropDatabase connects to the file and removes it; a missing file or any other
                // failure throws and is listed below.
                FbConnection.DropDatabase(cs.ToString());
            }
            catch (Exception con)
            {

                con.ToString();
                // The return skips the success message, so it appears only after a completed drop.
                listBox1.Items.Add("DB削除エラー:" + con.ToString());
                return ;
            }
            MessageBox.Show("DBが削除されました。", "おめでとう");
        }


        /// <summary>
        /// 配布用のテーブルを作る
        /// </summary>
        private void btn_disttbl_create_Click(object sender, EventArgs e)
        {
            // tblnm is used only in log messages; the SQL below spells the table name itself, so
            // renaming needs both changed.
            String tblnm = "tbl_distribute";
            listBox1.Items.Add("配布テーブル作成start");
            // DBopen shows its own error; returning here leaves the table untouched.
            FbConnection con = DBopen();
            if (con == null)
            {
                return;
            }

            //既存テーブル削除
            try
            {
                FbCommand cmd = con.CreateCommand();
                // Drops the existing table so a rerun ends with just the one seed row inserted
                // below; the first run logs a failure and continues.
                String sql = "DROP TABLE tbl_distribute";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception ex)
            {
                listBox1.Items.Add("削除失敗---初回は必ず表示" + ex.ToString());
            }

            //テーブル作成
            try
            {
                FbCommand cmd = con.CreateCommand();
                String sql = "CREATE TABLE tbl_distribute(";
                // seq is NOT NULL but not a key, so the schema itself does not prevent duplicate
                // rows.
                sql = sql + "seq INTEGER NOT NULL,";

                sql = sql + " id1 VARCHAR(16) character set UNICODE_FSS,";
                sql = sql + " id2 VARCHAR(16) character set UNICODE_FSS,";
                sql = sql + " id3 VARCHAR(16) character set UNICODE_FSS,";
                sql = sql + " id4 VARCHAR(16) character set UNICODE_FSS,";
                sql = sql + " mode VARCHAR(16) character set UNICODE_FSS);";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception ex)
            {
                // A create failure closes the connection and returns before any data is inserted.
                MessageBox.Show(" table create Error " + ex.ToString());
                con.Close();
                con = null;
                return;
            }

            // Logged only after the table was created.
            listBox1.Items.Add(tblnm + " table作成成功");

            //データを
            try
            {

                // Inserts a single fixed row with seq 1 and mode 'trial'; the four id values are
                // literal strings taken as they are.
                FbCommand cmd = con.CreateCommand();
                String sql = "INSERT INTO tbl_distribute (seq,id1,id2,id3,id4,mode) ";
                sql = sql + "VALUES(1,'pepgpmwe','pebepeue','zeueaede','kepezepe','trial');";
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // If the insert fails, the freshly created table is left empty and the handler
                // ends.
                MessageBox.Show("Data insert Error " + ex.ToString());
                con.Close();
                con = null;
                return;
            }
            // Reached only when both the create and the insert succeeded, so the table then holds
            // exactly one row.
            listBox1.Items.Add(tblnm +" table初期データ設定成功");
            con.Close();
            con = null;

        }




    }
}
