/*
 * Moves customer records between the m_kokyaku table and CSV files, in a direction chosen by two
 * radio buttons. The browse button opens a save or open dialog to match that direction, and the
 * run button checks the inputs and then calls export_csv or, after a confirmation, import_csv.
 * Both directions follow the column order of Kokyaku.koumoku and the shared Shift-JIS encoding, so
 * an exported file can be imported again. Results and rejected lines are written to
 * txt_syorijyokyou.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    /// <summary>
    /// データ インポート/エクスポート ウイザード（顧客情報 m_kokyaku と CSVファイル）。
    /// CSV は見出し行つき、列は顧客情報登録の項目順（Kokyaku.koumoku）、文字コードは Shift-JIS。
    /// </summary>
    public partial class Wizrad_CSV : Form
    {
        /// <summary>
        /// Used by both the CSV writer and the parser, so an exported file is read back with the
        /// same encoding.
        /// </summary>
        private Encoding ecSjis = Encoding.GetEncoding("shift-jis");

        public Wizrad_CSV()
        {
            InitializeComponent();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        //処理を切り替えたらファイル名を指定し直す
        private void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the path stops a file picked in the save dialog for export from being run
            // as an import source, and the reverse.
            txt_file_path.Text = "";
        }

        private void btn_sansyou_Click(object sender, EventArgs e)
        {
            try
            {
                if (rbtn_export.Checked)
                {
                    var f = new SaveFileDialog();
                    f.FileName = "";
                    f.Filter = "CSVファイル(*.csv)|*.csv";
                    f.Title = "エクスポートするCSVファイル名を指定してください。";
                    f.RestoreDirectory = true;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        txt_file_path.Text = f.FileName;
                    }
                    f.Dispose();
                }
                else if (rbtn_import.Checked)
                {
                    var o = new OpenFileDialog();
                    o.FileName = "";
                    o.Filter = "CSVファイル(*.csv)|*.csv";
                    o.Title = "インポートするCSVファイルを指定してください。";
                    o.RestoreDirectory = true;
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        txt_file_path.Text = o.FileName;
                    }
                    o.Dispose();
                }
                else
                {
                    Logs_MessageBox.Show("実行する処理を選択してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_jikkou_Click(object sender, EventArgs e)
        {
            try
            {
                if (!rbtn_export.Checked && !rbtn_import.Checked)
                {
                    Logs_MessageBox.Show("実行する処理を選択してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (string.IsNullOrEmpty(txt_file_path.Text))
                {
                    Logs_MessageBox.Show("CSVファイルを指定してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (rbtn_export.Checked)
                {
                    export_csv(txt_file_path.Text);
                }
                else
                {
                    // Only import asks for confirmation because it updates customers that already
                    // exist; export writes its file without asking and replaces any file already
                    // at that path.
                    const string msg = "顧客情報をインポートしますか？" + "\r\n" + "登録済みの顧客IDは、ファイルの内容で更新されます。";
                    if (Logs_MessageBox.Show(msg, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        import_csv(txt_file_path.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// m_kokyaku を CSVファイルに出力（全項目を "" で囲む）
        /// </summary>
        private void export_csv(string path)
        {
            Cursor.Current = Cursors.WaitCursor;
            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            try
            {
                // Columns are selected in Kokyaku.koumoku order, which lets the loop below read
                // them by position with row[i]; ordering by id keeps the file order stable.
                string sql = "SELECT " + string.Join(", ", Kokyaku.koumoku) + " FROM m_kokyaku ORDER BY id";
                DataSet ds = new DataSet();
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(sql, cn))
                {
                    adapter.Fill(ds);
                    adapter.Dispose();
                }

                using (StreamWriter sw = new StreamWriter(path, false, ecSjis))
                {
                    //見出し行
                    sw.Write(string.Join(",", Kokyaku.koumoku_mei) + "\r\n");
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string[] data = new string[Kokyaku.koumoku.Length];
                        for (int i = 0; i < data.Length; i++)
                        {
                            // Each value is wrapped in double quotes with inner quotes doubled, so
                            // commas and line breaks stay inside one field; for example ab"c is
                            // written as "ab""c", which the import parser reads back as ab"c, and
                            // a NULL column becomes an empty quoted field.
                            data[i] = "\"" + row[i].ToString().Replace("\"", "\"\"") + "\"";
                        }
                        sw.Write(string.Join(",", data) + "\r\n");
                    }
                }
                txt_syorijyokyou.Text = ds.Tables[0].Rows.Count.ToString() + "件の顧客情報をエクスポートしました。";
            }
            catch (Exception ex)
            {
                txt_syorijyokyou.Text = ex.Message + "\r\n" + "顧客情報のエクスポートに失敗しました。";
            }
            finally
            {
                cn.Close();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// CSVファイルを m_kokyaku に取り込む（未登録の顧客IDは追加、登録済みは更新）。
        /// 見出し行は読み飛ばし、顧客情報登録と同じチェックに通らない行は理由を表示して取り込まない。
        /// </summary>
        private void import_csv(string path)
        {
            Cursor.Current = Cursors.WaitCursor;
            // tuika counts added rows and koushin updated rows, while err collects one line of
            // text per rejected CSV line for the summary.
            int tuika = 0;
            int koushin = 0;
            string err = "";

            SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
            cn.Open();
            // All adds and updates share this one transaction: rows rejected by the checks are
            // only skipped, but an exception from a database call rolls back every row of the
            // file, including those already counted.
            SqlCeTransaction tr = cn.BeginTransaction();
            try
            {
                using (TextFieldParser parser = new TextFieldParser(path, ecSjis))
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");
                    parser.HasFieldsEnclosedInQuotes = true;
                    parser.TrimWhiteSpace = false;

                    bool midashi = true;
                    while (!parser.EndOfData)
                    {
                        // The line number is taken before ReadFields because reading moves the
                        // parser on; it is the file line (1 for the heading) used in every error
                        // message.
                        long gyou = parser.LineNumber;
                        string[] atai;
                        try
                        {
                            atai = parser.ReadFields();
                        }
                        catch (MalformedLineException)
                        {
                            err += gyou.ToString() + "行目：CSVの形式が正しくありません。" + "\r\n";
                            continue;
                        }
                        if (midashi)
                        {
                            midashi = false;
                            continue;
                        }
                        // Values are stored by position, so a row must have exactly one field per
                        // Kokyaku.koumoku entry.
                        if (atai.Length != Kokyaku.koumoku.Length)
                        {
                            err += gyou.ToString() + "行目：項目数が正しくありません。" + "\r\n";
                            continue;
                        }
                        int err_no;
                        // check_kokyaku returns an empty string for an acceptable row; any other
                        // text is recorded as the reason for skipping it.
                        string msg = Kokyaku.check_kokyaku(atai, out err_no);
                        if (msg != "")
                        {
                            err += gyou.ToString() + "行目：" + msg + "\r\n";
                            continue;
                        }

                        // atai[0] is the key for the existence check; a positive count makes
                        // touroku_kokyaku update that customer (true), otherwise it adds a new one
                        // (false).
                        if (Kokyaku.exist_check_kokyaku(cn, tr, atai[0]) > 0)
                        {
                            Kokyaku.touroku_kokyaku(cn, tr, atai, true);
                            koushin++;
                        }
                        else
                        {
                            Kokyaku.touroku_kokyaku(cn, tr, atai, false);
                            tuika++;
                        }
                    }
                }
                tr.Commit();

                txt_syorijyokyou.Text = "顧客情報をインポートしました。" + "\r\n" +
                    "追加：" + tuika.ToString() + "件　更新：" + koushin.ToString() + "件" + "\r\n";
                if (err != "")
                {
                    txt_syorijyokyou.Text += "\r\n" + "次の行は取り込みませんでした。" + "\r\n" + err;
                }
            }
            catch (Exception ex)
            {
                tr.Rollback();
                txt_syorijyokyou.Text = ex.Message + "\r\n" + "顧客情報のインポートに失敗しました。";
            }
            finally
            {
                cn.Close();
            }
            Cursor.Current = Cursors.Default;
        }
    }
}
