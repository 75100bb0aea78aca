/*
 * Manages recipient groups kept in a Firebird database, using the grid as an editable working list
 * of name and address rows. At load the combo box is filled with the existing group numbers.
 * Picking a number replaces the grid with that group's recipients, and CSV import appends rows
 * that are then checked for repeated addresses. Saving replaces the group's rows in the database
 * with the grid contents, and the grid can also be written back to CSV or searched. The grid's
 * third column is shared state: maildup_chek and btn_reg_Click put "*" there to mark a repeated
 * address, and the save reads it back. Each database handler opens and closes its own connection
 * through DB.DBopen.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using System.IO;

namespace AnyMail3
{
    public partial class F_recipmanage : Form
    {
        /// <summary>
        /// Holds the mode passed to the constructor. It is only compared with "trial", which limits
        /// btn_reg_Click.
        /// </summary>
        private string mode;

        public F_recipmanage(string inmode)
        {
            // Must run before anything else touches the controls, because it creates every control
            // and wires all the event handlers.
            InitializeComponent();
            mode = inmode;
        }

        /// <summary>
        /// Appends the rows of a chosen CSV file to the grid and does not replace them, so a file
        /// can add to a group that is already loaded or to an earlier import. It then colours
        /// repeated addresses.
        /// </summary>
        private void btn_csvread_Click(object sender, EventArgs e)
        {
            //テキストファイルを開く
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            //csvファイルのみを表示
            openFileDialog1.Filter = "txt files (*.csv)|*.csv|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 1 selects the first pair in the filter string, the *.csv
            // entry.
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Stream myStream;
                if ((myStream = openFileDialog1.OpenFile()) != null)
                {
                    //ファイルを1行ずつ読み込む
                    string line;
                    string[] fields;
                    try
                    {
                        // Shift_JIS is also used by btn_csvwrite_Click, so a file written there
                        // reads back with the same characters.
                        using (StreamReader reader = new StreamReader(myStream, Encoding.GetEncoding("shift_jis")))
                        {
                            while ((line = reader.ReadLine()) != null)
                            {
                                // Commas inside a value are not treated specially. For example,
                                // the line "A, B,x@y" gives the fields "A", " B" and "x@y": name
                                // "A", address " B", and "x@y" lands in the third column, which
                                // holds the duplicate marker.
                                fields = line.Split(',');
                                // A line with no comma, including a blank line, yields one field
                                // and is skipped.
                                if (fields.Length >= 2)
                                {
                                    dataGridView1.Rows.Add(fields);    //リストボックスへの行の追加
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rows added before the failure stay in the grid, and the duplicate check
                        // does not run.
                        MessageBox.Show("ファイル読み込みエラー " + ex.ToString());
                        return;
                    }
                    // The check covers the whole grid, so rows that were already there before the
                    // import are compared as well.
                    int cnt=maildup_chek(Color.LightPink);
                    if (cnt>0)
                    {
                        MessageBox.Show("同一メールアドレスが" + cnt.ToString() + "件あります。表中のデータに色がつけられています。同一データを削除して登録するには登録時のダイアローグで選択できます。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the seq value of every group row in the combo box. These items are ints, and
        /// btn_reg_Click compares them through ToString against the typed text.
        /// </summary>
        private void F_recipmanage_Load(object sender, EventArgs e)
        {
            //グループ番号コンボへのデータ読み込み
            DB db = new DB(Application.StartupPath);
            if (db == null)
            {
                MessageBox.Show("data base open error");
                return;
            }
            FbConnection cn = db.DBopen();

            string sql = "SELECT seq FROM tbl_recip_group;";
            FbTransaction Transaction = (FbTransaction)cn.BeginTransaction();
            FbCommand insCommand = new FbCommand(sql, cn, Transaction);
            try
            {
                // If the query fails, the combo box keeps any numbers read before the error, and
                // the form still opens.
                FbDataReader reader = insCommand.ExecuteReader();
                while (reader.Read())
                {
                    int seq = reader.GetInt32(0);
                    cmb_groupno.Items.Add(seq);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Data read Error" + ex.ToString());
            }


            cn.Close();
            cn = null;


        }

        /// <summary>
        /// Replaces the grid with the recipients of the chosen group number and shows that group's
        /// name. The combo box's text is used as the parameter.
        /// </summary>
        private void cmb_groupno_SelectedIndexChanged(object sender, EventArgs e)
        {
            string groupno = cmb_groupno.Text;
            // Clearing first discards any unsaved edits or imported rows when the user switches to
            // another group.
            dataGridView1.Rows.Clear();

            //行のデータを読みだす
            DB db = new DB(Application.StartupPath);
            if (db == null)
            {
                MessageBox.Show("data base open error");
                return;
            }
            FbConnection cn = db.DBopen();

            string sql = "SELECT mail_address,name FROM tbl_recipient WHERE groupno=@groupno;";
            FbTransaction Transaction = (FbTransaction)cn.BeginTransaction();
            FbCommand insCommand = new FbCommand(sql, cn, Transaction);
            insCommand.Parameters.Add("@groupno", groupno);
            try
            {
                FbDataReader reader = insCommand.ExecuteReader();
                while (reader.Read())
                {
                    string mailaddress = reader.GetString(0);
                    string name = reader.GetString(1);
                    // The grid's columns are name then address, which is the reverse of the SELECT
                    // order, so the two values are swapped here.
                    string[] flds = new string[2];
                    flds[0] = name;
                    flds[1] = mailaddress;

                    dataGridView1.Rows.Add(flds);    //リストボックスへの行の追加
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Data read Error" + ex.ToString());
            }


            //グループ名を読みだす

            sql = "SELECT name FROM tbl_recip_group WHERE seq=@groupno;";
            // Reuses the same connection and transaction. If no group row matches, txt_groupname
            // keeps its previous text. If several rows match, the last one read wins.
            FbCommand insCommand2 = new FbCommand(sql, cn, Transaction);
            insCommand2.Parameters.Add("@groupno", groupno);
            try
            {
                FbDataReader reader = insCommand2.ExecuteReader();
                while (reader.Read())
                {
                    string groupname = reader.GetString(0);
                    txt_groupname.Text = groupname;
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Data read Error" + ex.ToString());
            }
            cn.Close();
            cn = null;


        }

        /// <summary>
        /// Saves the grid as the group in the combo box. The steps are: check the inputs, apply the
        /// trial limit, detect an existing number, mark repeated addresses, ask the user, delete
        /// the old rows, insert the recipients, insert the group row, commit, and list the new
        /// number.
        /// </summary>
        private void btn_reg_Click(object sender, EventArgs e)
        {
            bool UPD = false;
            // The text is used rather than the selected item, so a new number can be typed in.
            // Trimming means " 3" is treated as "3".
            string groupno = cmb_groupno.Text.Trim();
            if (groupno.Equals(""))
            {
                MessageBox.Show("グループNOが指定されていません。", "エラー");
                return;
            }
            string groupname = txt_groupname.Text.Trim();
            if (groupname.Equals(""))
            {
                MessageBox.Show("グループ名が指定されていません。", "エラー");
                return;
            }

            // In trial mode, once the combo box lists any number, every save is refused, including
            // an update of the group that already exists.
            if (mode.Equals("trial")  && cmb_groupno.Items.Count > 0)
            {
                MessageBox.Show("トライアルモードですので、これ以上のグループを作ることはできません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            //コンボの中身よりグループNOをチェックして、すでに存在すれば、はい/いいえを聞く、
            for (int i = 0; i < cmb_groupno.Items.Count; i++)
            {
                // The comparison is done on strings because items from the Load handler are ints,
                // while items added after a save are strings. An int 3 gives "3", which matches
                // typed "3".
                if (cmb_groupno.Items[i].ToString().Equals(groupno))
                {
                    var result = MessageBox.Show("このグループNOのデータが更新されます。よろしいでしょうか。",
                                "確認",
                                 MessageBoxButtons.OKCancel);
                    if (result == DialogResult.Cancel)
                    {
                        return;    //すでにリストにその内容があったらやめる。
                    }
                    // UPD makes the save delete the old rows first, and it stops the number from
                    // being added to the combo box a second time.
                    UPD = true;
                }
            }

            //リストボックスの中のメールアドレスが重複していればチェックする。

           int dupcnt = 0;
           // This is the same pair scan as maildup_chek, but it only sets the marker without
           // colouring. The old markers are cleared first, so rows the user edited since loading
           // are marked again only if they are still duplicates.
           for (int i = 0; i < dataGridView1.RowCount - 1; i++)
               dataGridView1.Rows[i].Cells[2].Value = null;
           // The scan stops before the last grid row, which is the empty row kept for entering a
           // new one. Only later repeats are marked, so the first row with each address is kept.
           // For example, with addresses a,b,a,a, rows 2 and 3 are marked and dupcnt becomes 3,
           // because the pair (2,3) is counted too.
           for (int i = 0; i < dataGridView1.RowCount - 1; i++)
           {
               string ml = (string)dataGridView1.Rows[i].Cells[1].Value;
               for (int j = (i + 1); j < dataGridView1.RowCount - 1; j++)
               {
                   string dml = (string)dataGridView1.Rows[j].Cells[1].Value;
                   // The match is exact and case-sensitive, so "A@x" and "a@x" are not treated as
                   // the same address.
                   if (dml != null && dml.Equals(ml))
                   {
                       dataGridView1.Rows[j].Cells[2].Value = "*";
                       dupcnt++;
                   }
               }
           }
           // When there are no duplicates, skipdup stays true but no row holds "*", so nothing is
           // skipped.
           bool skipdup = true;
           if (dupcnt > 0)
            {
                var result = MessageBox.Show("同一のメールアドレスがあります。同一データを削除して登録する場合は、はい(Y)をクリックしてください。",
                      "警告",
                      MessageBoxButtons.YesNoCancel,
                      MessageBoxIcon.Exclamation,
                      MessageBoxDefaultButton.Button3);
                // Cancel stops the save. Yes greys out the marked rows, which are skipped later. With
                // No, the save goes on and the marked rows are saved too.
                if (result.Equals(DialogResult.Cancel))
                {
                    return;    
                }
                else if (result.Equals(DialogResult.No))
                {
                    skipdup = false;
                }
                else if (result.Equals(DialogResult.Yes))
                {
                    // The grey colour only shows the user which rows will be left out. The
                    // skipping itself depends on skipdup and the "*" marker.
                    for (int i = 0; i < dataGridView1.RowCount-1; i++)
                    {
                        string dupch = (string)dataGridView1.Rows[i].Cells[2].Value;
                        if (dupch=="*")
                        {
                            dataGridView1.Rows[i].Cells[0].Style.BackColor = Color.Gray;
                            dataGridView1.Rows[i].Cells[1].Style.BackColor = Color.Gray;
                            dataGridView1.Rows[i].Cells[2].Style.BackColor = Color.Gray;
                        }
                    }
                }
            }   
            //データベースに修正すべきグループを消して登録する
            DB db = new DB(Application.StartupPath);
            if (db == null)
            {
                MessageBox.Show("data base open error");
                return;
            }
            FbConnection cn = db.DBopen();
            FbCommand insCommand = cn.CreateCommand();
            // This single transaction covers the deletes and all the inserts. It is committed only
            // after the group row has been inserted.
            insCommand.Transaction = cn.BeginTransaction();

            string sql;

            // For an existing group number, recipients and then the group row are deleted before
            // anything is inserted. All of it is one transaction: if a later step fails, closing
            // the connection rolls it back and the old data stay.
            if (UPD)
            {

                sql = "DELETE FROM tbl_recipient WHERE groupno=@groupno;";
                insCommand.CommandText = sql;
                insCommand.Parameters.Clear();
                insCommand.Parameters.Add("@groupno", groupno);
                try
                {
                    insCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Data delete Error" + ex.ToString());
                    cn.Close();
                    cn = null;
                    return;
                }

                sql = "DELETE FROM tbl_recip_group WHERE seq=@groupno;";
                insCommand.CommandText = sql;
                insCommand.Parameters.Clear();
                insCommand.Parameters.Add("@groupno", groupno);
                try
                {
                    insCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Data delete Error" + ex.ToString());
                    cn.Close();
                    cn = null;
                    return;
                }
            }

            sql = "";
            int cntrec = 0;
            // The loop runs over Rows.Count, which includes the empty new row. The first row whose
            // name cell is empty ends the loop, so any rows after it are not saved.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                object o = dataGridView1.Rows[i].Cells[0].Value;
                if (o == null)
                {
                    break;
                }
                // The marker was set by the scan above, which replaced any third CSV field.
                string duplval=(string)dataGridView1.Rows[i].Cells[2].Value;
                if (skipdup && duplval=="*")
                {
                    continue;
                }

                string name = dataGridView1.Rows[i].Cells[0].Value.ToString();
                // Convert.ToString turns a null cell into "", so a row without an address falls
                // into the blank check below instead of throwing.
                string mailaddress = Convert.ToString(dataGridView1.Rows[i].Cells[1].Value);
                // Rows whose address is blank are skipped silently and are not counted.
                if (!mailaddress.Trim().Equals(""))
                {

                    sql = "INSERT INTO tbl_recipient (mail_address,name,groupno) VALUES(@mail_address,@name,@groupno);";
                    insCommand.CommandText = sql;
                    insCommand.Parameters.Clear();
                    insCommand.Parameters.Add("@mail_address", mailaddress);
                    insCommand.Parameters.Add("@name", name);
                    insCommand.Parameters.Add("@groupno", groupno);
                    try
                    {
                        insCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Data insert Error" + ex.ToString());
                        cn.Close();
                        cn = null;
                        return;
                    }
                    // cntrec counts only the rows actually inserted. For example, with 4 rows and
                    // one marked: Yes gives 3, and No gives 4.
                    cntrec++;
                    toolStripStatusLabel1.Text = mailaddress + "登録";
                }

            }

            // The group row is inserted after the recipients so that its cnt holds the final
            // count.
            sql = "INSERT INTO tbl_recip_group (seq,name,cnt) VALUES(@seq,@name,@cnt);";
            insCommand.CommandText = sql;
            insCommand.Parameters.Clear();
            insCommand.Parameters.Add("@seq", groupno);
            insCommand.Parameters.Add("@name", groupname);
            insCommand.Parameters.Add("@cnt", cntrec);
            try
            {
                insCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Data insert Error" + ex.ToString());
                cn.Close();
                cn = null;
                return;
            }

            // Every failure path above returns before this point, so the commit happens only after
            // all statements succeed.
            insCommand.Transaction.Commit();
            // A new number joins the list of existing groups, so saving it again updates it.
            if (!UPD)
            {
                // The number is added as a string, which the ToString comparison at the next save
                // still matches.
                cmb_groupno.Items.Add(groupno);
            }
            toolStripStatusLabel1.Text = "登録完了しました。件数=" + cntrec;

            cn.Close();
            cn = null;

        }

        private void cmb_groupno_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After confirmation, deletes the group row and then its recipients for the number in the
        /// combo box. The text is used as it stands, without trimming. No transaction is set on
        /// this command.
        /// </summary>
        private void btn_del_Click(object sender, EventArgs e)
        {
            string groupno = cmb_groupno.Text;

            var result = MessageBox.Show("このグループNOのデータが削除されます。よろしいでしょうか。",
                        "確認",
                         MessageBoxButtons.OKCancel);
            if (result == DialogResult.Cancel)
            {
                return;    
            }

            //データベースから取り消し
            DB db = new DB(Application.StartupPath);
            if (db == null)
            {
                MessageBox.Show("data base open error");
                return;
            }
            FbConnection cn = db.DBopen();
            FbCommand insCommand = cn.CreateCommand();

            string sql = "DELETE FROM tbl_recip_group WHERE seq=@groupno;";
            insCommand.CommandText = sql;
            insCommand.Parameters.Clear();
            insCommand.Parameters.Add("@groupno", groupno);
            try
            {
                insCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Data delete Error" + ex.ToString());
                cn.Close();
                cn = null;
                return;
            }

            sql = "DELETE FROM tbl_recipient WHERE groupno=@groupno;";
            insCommand.CommandText = sql;
            insCommand.Parameters.Clear();
            insCommand.Parameters.Add("@groupno", groupno);
            try
            {
                insCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Data delete Error" + ex.ToString());
                cn.Close();
                cn = null;
                return;
            }
            toolStripStatusLabel1.Text = "削除しました。";

            cn.Close();
            cn = null;
        }

        /// <summary>
        /// Only the grid rows are cleared. The combo box, the group name and the search boxes keep
        /// their values.
        /// </summary>
        private void btn_clear_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();

        }

        /// <summary>
        /// Writes the grid as "name,address" lines in Shift_JIS, the layout btn_csvread_Click
        /// reads. The marker column is not written.
        /// </summary>
        private void btn_csvwrite_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = "*.csv";
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            saveFileDialog1.Filter = "txt files (*.csv)|*.csv";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            // With OverwritePrompt, choosing an existing file asks the user before it is replaced.
            saveFileDialog1.OverwritePrompt = true;

            if (this.saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Stream myStream;
                if ((myStream = saveFileDialog1.OpenFile()) != null)
                {

                    //ファイルに書込み
                    try
                    {
                        using (StreamWriter sw = new StreamWriter(myStream, Encoding.GetEncoding("shift_jis")))
                        {

                            for (int i = 0; i < dataGridView1.Rows.Count; i++)
                            {
                                object o1 = dataGridView1.Rows[i].Cells[0].Value;
                                object o2 = dataGridView1.Rows[i].Cells[1].Value;
                                // Rows without an address are skipped, and this includes the empty
                                // new row. A missing name is written as a single space, so the
                                // line still splits into two fields and passes the two-field check
                                // when it is read back.
                                if (o2 != null)
                                {
                                    if (o1 == null)
                                    {
                                        o1 = " ";
                                    }

                                    // Values are joined without quoting, so a comma inside a name
                                    // moves the address into the wrong column when the file is
                                    // read back.
                                    string lin = o1.ToString() + "," + o2.ToString();
                                    sw.WriteLine(lin);
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("ファイル書込みエラー " + ex.ToString());
                        return;
                    }
                }
                toolStripStatusLabel1.Text = "csvファイルが作成されました。";
            }
        }

        /// <summary>
        /// Highlights the grid cells that match the search fields and reports how many rows
        /// matched.
        /// </summary>
        private void btn_retrive_Click(object sender, EventArgs e)
        {
            string name = txt_name.Text.Trim();
            string mailaddress = txt_mailaddress.Text.Trim();
            // At least one field must be filled. If one is empty, only the other one is searched
            // in partial mode.
            if (name.Equals("") && mailaddress.Equals(""))
            {
                MessageBox.Show("名前かメールアドレスを指定してください。");
                return;
            }

            Boolean part = chk_part.Checked;

            int rescnt = 0;
            Boolean hit = false;
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                hit = false;
                string nm = (string)dataGridView1.Rows[i].Cells[0].Value;
                string ml = (string)dataGridView1.Rows[i].Cells[1].Value;
                if (!part)
                {
                    // In exact mode a cell must equal the search text in full. Matching cells are
                    // coloured pink.
                    if (nm != null && name.Equals(nm))
                    {
                        dataGridView1.Rows[i].Cells[0].Style.BackColor = Color.Pink;
                        hit = true;
                    }
                    if (ml != null && mailaddress.Equals(ml))
                    {
                        dataGridView1.Rows[i].Cells[1].Style.BackColor = Color.Pink;
                        hit = true;
                    }
                }
                else
                {
                    // In partial mode an empty field is ignored, because Contains("") is true and
                    // would otherwise match every row. For example, "ab" matches "xaby". The match
                    // is case-sensitive.
                    if (nm != null && (!name.Equals("")) && nm.Contains(name))
                    {
                        dataGridView1.Rows[i].Cells[0].Style.BackColor = Color.Yellow;
                        hit = true;
                    }
                    if (ml != null && (!mailaddress.Equals("")) && ml.Contains(mailaddress))
                    {
                        dataGridView1.Rows[i].Cells[1].Style.BackColor = Color.Yellow;
                        hit = true;
                    }
                }

                if (hit)
                {
                    // Rows are counted, not cells, so a row that matches on both name and address
                    // counts once.
                    rescnt++;
                }
                else
                {
                    // Rows that do not match are reset to white, which also removes any earlier
                    // colouring, including maildup_chek's duplicate colour. A matching row keeps
                    // the old colour of its cell that did not match.
                    dataGridView1.Rows[i].Cells[0].Style.BackColor = Color.White;
                    dataGridView1.Rows[i].Cells[1].Style.BackColor = Color.White;
                }
            }
            MessageBox.Show("検索件数は" + rescnt + "です。");

        }

        /// <summary>
        /// Compares each address with every later row's address, excluding the empty new row. Each
        /// later repeat is marked with "*" and coloured with setcolor. Returns the number of
        /// matching pairs found.
        /// </summary>
        private int maildup_chek(Color setcolor)
        {
            int dupl = 0;
            for (int i = 0; i < dataGridView1.RowCount - 1; i++)
            {
                string ml = (string)dataGridView1.Rows[i].Cells[1].Value;
                for (int j = (i + 1); j < dataGridView1.RowCount - 1; j++)
                {
                    string dml = (string)dataGridView1.Rows[j].Cells[1].Value;
                    if (dml != null && dml.Equals(ml))
                    {
                        // Markers are only set here and never cleared. btn_reg_Click clears them
                        // before it runs its own scan.
                        dataGridView1.Rows[j].Cells[2].Value = "*";
                        dataGridView1.Rows[j].Cells[0].Style.BackColor = setcolor;
                        dataGridView1.Rows[j].Cells[1].Style.BackColor = setcolor;
                        dataGridView1.Rows[j].Cells[2].Style.BackColor = setcolor;
                        dupl++;
                    }
                }
            }
            // The result counts pairs, not rows. With three rows sharing one address it returns 3,
            // although only two rows are marked.
            return dupl;
        }
    }
}
