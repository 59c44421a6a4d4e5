/*
 * Starts the popup program and holds a resizable image viewer form. Main logs start-up, migrates
 * user settings from an earlier version once, and points App_Data at a per-user SQL Server CE file
 * or a configured connection string. It then copies the command-line arguments into caller and
 * receiver settings and runs PopMain until it closes. If the configuration system cannot be
 * initialized, Main deletes the user config file and restarts. temp_form shows an image from a
 * path given to its constructor and grows its picture box and close button with the window.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

namespace Hikari_Denwa_CTI_Popup
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                #region ログの記録 & 旧バージョンのユーザ個人設定の移行

                log4net.ILog logger =
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                logger.Debug("ひかり電話ＣＴＩポップアップが起動しました。");

                // Upgrade copies the previous version's saved user settings. The flag keeps it
                // from running again, but it is only persisted by the Save calls below, which run
                // on both branches.
                if (!Properties.Settings.Default.IsUpgrated)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.IsUpgrated = true;
                }

                #endregion

                #region "app.config"の"App_Data"にSQL Server CEの場所をセットする

                string ApplicationDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                string LocalPath = ApplicationDataPath + @"\EVNENIA.JP\ひかり電話ＣＴＩ\hd_cti.sdf";

                // A per-user database file under roaming AppData wins when it exists. Otherwise
                // App_Data falls back to the configured hd_cti connection string.
                if (System.IO.File.Exists(LocalPath))
                {
                    Properties.Settings.Default.App_Data = "Data Source=" + LocalPath;
                    Properties.Settings.Default.Save();
                }
                else
                {
                    Properties.Settings.Default.App_Data = Properties.Settings.Default.hd_ctiConnectionString;
                    Properties.Settings.Default.Save();
                }

                #endregion

                #region 引数処理

                // Each argument count from one to four sets all four caller and receiver settings,
                // clearing the unused ones. For example, one argument sets only Caller_Url. With
                // zero or more than four arguments, the values saved by an earlier run are left as
                // they were.
                if (args.Length == 1)
                {
                    Properties.Settings.Default.Caller_ID = "";
                    Properties.Settings.Default.Caller_Url = args[0];
                    Properties.Settings.Default.Receiver_ID = "";
                    Properties.Settings.Default.Receiver_Url = "";
                    Properties.Settings.Default.Save();
                }
                else if (args.Length == 2)
                {
                    Properties.Settings.Default.Caller_ID = args[0];
                    Properties.Settings.Default.Caller_Url = args[1];
                    Properties.Settings.Default.Receiver_ID = "";
                    Properties.Settings.Default.Receiver_Url = "";
                    Properties.Settings.Default.Save();
                }
                else if (args.Length == 3)
                {
                    Properties.Settings.Default.Caller_ID = args[0];
                    Properties.Settings.Default.Caller_Url = args[1];

                    // Only the "<tel:NUMBER;phone-context..." form yields a receiver number. For
                    // example, "<tel:0312345678;phone-context=x>" gives "0312345678". IndexOf must
                    // be above 0, so the marker cannot open the string. Any other form leaves it
                    // empty, as with one or two arguments.
                    Properties.Settings.Default.Receiver_ID = "";
                    if (args[2].StartsWith("<tel:") && args[2].IndexOf(";phone-context") > 0)
                    {
                        Properties.Settings.Default.Receiver_ID = args[2].Remove(args[2].IndexOf(";phone-context")).Replace("<tel:", "");
                    }
                    Properties.Settings.Default.Receiver_Url = args[2];
                    Properties.Settings.Default.Save();
                }
                else if (args.Length == 4)
                {

                    Properties.Settings.Default.Caller_ID = args[0];
                    Properties.Settings.Default.Caller_Url = args[1];
                    Properties.Settings.Default.Receiver_ID = args[2];
                    Properties.Settings.Default.Receiver_Url = args[3];
                    Properties.Settings.Default.Save();
                }

                #endregion

                // These calls must come before any window is created. Application.Run blocks until
                // PopMain closes, so the end log line below runs only after that.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new PopMain());

                #region log4netの終了

                logger.Debug("ひかり電話ＣＴＩポップアップが終了しました。");

                #endregion
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only a failure whose message matches the configuration-system initialization
                // text triggers recovery. Any other exception just shows its message and ends
                // Main.
                if (ex.Message == "構成システムを初期化できませんでした。")
                {
                    Logs_MessageBox.Show("何らかの原因で設定ファイルが壊れたようです。\r\n自動復旧のために再起動します。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // PerUserRoamingAndLocal resolves to the local user.config that holds the
                    // saved settings. Deleting it lets the restarted process fall back to
                    // defaults.
                    System.Configuration.Configuration appConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                    if (System.IO.File.Exists(appConfig.FilePath))
                    {
                        System.IO.File.Delete(appConfig.FilePath);
                    }
                    // Application.Restart starts a new instance with the same command line, so the
                    // call data is stored again.
                    Application.Restart();
                }
            }
        }
    }

    /// <summary>
    /// 画像表示用
    /// </summary>
    public class temp_form : Form
    {
        private PictureBox pict;
        private Button btn_close;
        private string filepath = "";
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// filepath is set before the Load event fires, so temp_form_Load sees the path.
        /// </summary>
        public temp_form(string path)
        {
            InitializeComponent();
            filepath = path;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void temp_form_Resize(object sender, EventArgs e)
        {
            try
            {
                // Growth past the base outer size is added to the designer layout. For example, an
                // 840x790 window gives w=200 and h=100, a 800x700 picture box and the button at
                // x=737. Smaller windows clamp to the base 600x600 and x=537.
                int w = Size.Width - 640;
                int h = Size.Height - 690;

                if (w < 0) w = 0;
                if (h < 0) h = 0;

                pict.Size = new Size(600 + w, 600 + h);

                btn_close.Location = new Point(537 + w, 12);
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void temp_form_Load(object sender, EventArgs e)
        {
            try
            {
                // An empty path leaves the picture box blank instead of loading.
                if (!String.IsNullOrEmpty(filepath))
                {
                    pict.ImageLocation = filepath;
                }
            }
            catch (Exception ex)
            {
                Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture box at 600x600 and the button at x=537 match the base values in
        /// temp_form_Resize. A resize with no growth therefore keeps this layout.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(temp_form));
            this.pict = new PictureBox();
            this.btn_close = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pict)).BeginInit();
            this.SuspendLayout();
            // 
            // pict
            // 
            this.pict.BorderStyle = BorderStyle.FixedSingle;
            this.pict.Location = new Point(12, 41);
            this.pict.Name = "pict";
            this.pict.Size = new Size(600, 600);
            this.pict.SizeMode = PictureBoxSizeMode.Zoom;
            this.pict.TabIndex = 0;
            this.pict.TabStop = false;
            // 
            // btn_close
            // 
            this.btn_close.Location = new Point(537, 12);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new Size(75, 23);
            this.btn_close.TabIndex = 0;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new EventHandler(this.btn_close_Click);
            // 
            // temp_form
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 652);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.pict);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "temp_form";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "画像";
            this.Load += new EventHandler(this.temp_form_Load);
            this.Resize += new EventHandler(this.temp_form_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pict)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
