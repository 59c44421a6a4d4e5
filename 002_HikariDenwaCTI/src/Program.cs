/*
 * Starts the application: it refuses to run as a second instance, requires .NET Framework 4.5 or
 * later, migrates user settings, creates the data folders under My Documents and chooses which SQL
 * Server Compact file the settings point at. It then calls install_check, which scans the
 * machine's Uninstall registry entries and sets the static flags below. Based on those flags it
 * offers to install missing speech packages and the companion package with msiexec, or to update
 * that package when the bundled installer's ProductVersion is newer than the installed one. After
 * the main form closes it backs up the per-user database and deletes every other file in the
 * per-user data folder except logs. install_check must run before any flag, product code or
 * version field is read.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Win32;

using log4net;
using Hikari_Denwa_CTI_Popup;

namespace Hikari_Denwa_CTI
{
    static class Program
    {
        /// <summary>
        /// Presence flags for the speech runtime, voice and recognition packages. They start false
        /// and are only ever set to true, by install_check from registry entries and by Main
        /// depending on OS bitness; any one still false after that triggers the install prompt.
        /// </summary>
        private static bool ms_speech_runtime_x86 = false;
        private static bool ms_speech_runtime_x64 = false;
        private static bool ms_speech_voice = false;
        private static bool ms_speech_recong = false;
        /// <summary>
        /// Set by install_check when the companion package's Uninstall entry is found; the two
        /// strings below are filled from that same entry.
        /// </summary>
        private static bool agm_smart_connect = false;
        /// <summary>
        /// Holds the Uninstall subkey name of the companion package, passed to msiexec /x to remove
        /// it before reinstalling.
        /// </summary>
        private static string sms_guid = ""; // up date確認用
        /// <summary>
        /// The entry's DisplayVersion text, later parsed with Version and compared with the bundled
        /// installer's version.
        /// </summary>
        private static string sms_version = ""; // up date確認用

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // The logger is named after the declaring type, Program, so both the start and the
                // end messages go to that logger.
                ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Debug("ひかり電話ＣＴＩが起動しました。");

                //多重起動防止
                bool success = false;
                // Retries up to five times with a 200 ms sleep between checks, which gives a
                // previous instance still shutting down about one second to exit. More than one
                // process with this process name means another copy is running. If all five checks
                // see a duplicate, success stays false and startup stops.
                for (int i = 0; i < 5; i++)
                {
                    // 同じプロセス名のプロセスを取得
                    if (Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1)
                    {
                        // 指定時間待機する
                        System.Threading.Thread.Sleep(200);
                    }
                    else
                    {
                        // 多重起動されていなかった場合
                        success = true;
                        break;
                    }
                }
                if (!success)
                {
                    // After this returns, nothing else in Main runs for this instance.
                    Logs_MessageBox.Show("すでに起動しています。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                //.net framework ver4.5以降の存在確認
                if (Check_DotNetFramwork45_FromRegistry() == false)
                {
                    // The check only looks for a Release value in the registry; a machine without
                    // it stops here.
                    Logs_MessageBox.Show("Microsoft .NET Framework 4.5 以上が必要です。\r\nマイクロソフトのホームページからダウンロードしてインストールを行って下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                //settingsのアップグレード
                if (Properties.Settings.Default.IsUpgrated == false)
                {
                    // Upgrade copies user settings saved by a previous application version.
                    // IsUpgrated makes this run once; the flag is persisted by the Save call made
                    // below when App_Data is written.
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.IsUpgrated = true;
                }

                // プロファイルのマイドキュメントフォルダ
                string iDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                //プログラムフォルダの存在確認
                try
                {
                    // CreateDirectory does nothing for folders that already exist, so this runs
                    // safely on every start. It also creates missing parent folders, so the order
                    // of these calls does not matter.
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\picture");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\tegaki");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\gazoutemp");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail\INBOX");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail\INBOX.Sent");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail\INBOX.Sent Items");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail\INBOX_Sent");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail\INBOX_Sent Items");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail\Sent");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\mail\Sent Items");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\db_backup");
                    Directory.CreateDirectory(iDir + @"\Hikari Denwa CTI\pdf");
                }
                catch
                {
                    // Any failure creating a folder stops startup, because later code writes
                    // pictures, mail, PDFs and database backups into these folders.
                    Logs_MessageBox.Show("データフォルダが作成できませんでした。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // SDFファイルの参照先を切り替え
                string iDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ\hd_cti.sdf";
                // プロファイルのアプリケーションフォルダのSDF
                if (System.IO.File.Exists(iDataPath) == true)
                {
                    // A database file in the per-user application data folder takes priority;
                    // App_Data is stored as a full connection string so other code can open it
                    // directly.
                    Properties.Settings.Default.App_Data = @"Data Source=" + iDataPath;
                    Properties.Settings.Default.Save();
                }
                else  // 設定ファイル記載のSDF
                {
                    // With no per-user file, the connection string from the configuration file is
                    // used instead.
                    Properties.Settings.Default.App_Data = Properties.Settings.Default.hd_ctiConnectionString;
                    Properties.Settings.Default.Save();
                }

                //関連インストールプログラムの存在確認
                string appPath = System.Windows.Forms.Application.StartupPath;


                // Microsoft Server TTS,STRのインストール状況の確認
                if (install_check() == false)
                {
                    // install_check has already shown the error message, so Main only exits here.
                    return; // エラー発生
                }

                // 64ビットOSかどうか
                if (System.Environment.Is64BitOperatingSystem)
                {
                    // This assignment happens after install_check, so it overrides whatever the
                    // registry scan found for this flag on this OS bitness.
                    ms_speech_runtime_x86 = true;
                }
                else
                {
                    ms_speech_runtime_x64 = true;
                }

                // インストールされていないパッケージがあれば、インストール可能
                if (!ms_speech_runtime_x86 || !ms_speech_runtime_x64 || !ms_speech_voice || !ms_speech_recong)
                {
                    // Each package below is installed only when its own flag is false. Answering
                    // No skips installation, and startup continues without the packages.
                    if (Logs_MessageBox.Show("追加の音声合成パッケージのインストールが必要です。\n" +
                        "　　自動でインストールする場合は　「はい」\n" +
                        "　　手動でインストールする場合は　「いいえ」\nを選択してください。",
                        "追加インストールの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // msiexec with /qb shows a basic progress UI. Each install is awaited
                        // before the next starts, because Windows Installer runs one installation
                        // at a time.
                        try
                        {
                            // インストールされていないパッケージがある場合のみ
                            if (!ms_speech_runtime_x86)
                            {
                                //追加インストール
                                Process p = Process.Start("msiexec", "/qb /i \"" + appPath + "\\SpeechPlatformRuntime (x86).msi\"");
                                p.WaitForExit();
                            }
                            // インストールされていないパッケージがある場合のみ
                            if (!ms_speech_runtime_x64)
                            {
                                //追加インストール
                                Process p = Process.Start("msiexec", "/qb /i \"" + appPath + "\\SpeechPlatformRuntime (x64).msi\"");
                                p.WaitForExit();
                            }
                            // インストールされていないパッケージがある場合のみ
                            if (!ms_speech_voice)
                            {
                                //追加インストール
                                Process p = Process.Start("msiexec", "/qb /i \"" + appPath + "\\MSSpeech_TTS_ja-JP_Haruka.msi\"");
                                p.WaitForExit();
                            }
                            // インストールされていないパッケージがある場合のみ
                            if (!ms_speech_recong)
                            {
                                //追加インストール
                                Process p = Process.Start("msiexec", "/qb /i \"" + appPath + "\\MSSpeech_SR_ja-JP_TELE.msi\"");
                                p.WaitForExit();
                            }
                        }
                        catch
                        {
                            // A failure to start msiexec, such as a missing executable, ends up
                            // here. A nonzero msiexec exit code does not, since it is never
                            // checked.
                            Logs_MessageBox.Show("追加の音声合成パッケージのインストールに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return; // エラー発生
                        }
                    }
                } // if (インストールされていないパッケージがあって)

                // When the companion package is missing, installing is offered; when it is
                // present, only the update check below runs.
                if (!agm_smart_connect)
                {
                    if (Logs_MessageBox.Show("ひかり電話ＣＴＩスマートコネクトのインストールが必要です。\r\n" +
                        "　　自動でインストールする場合は　「はい」\r\n" +
                        "　　手動でインストールする場合は　「いいえ」\r\nを選択してください。",
                        "追加インストールの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        //追加インストール
                        try
                        {
                            //追加インストール
                            Process p = Process.Start("msiexec", "/qb /i \"" + appPath + "\\SmartConnect.msi\"");
                            p.WaitForExit();
                        }
                        catch
                        {
                            // As with the speech packages, an exception stops startup. Declining
                            // the install lets startup continue.
                            Logs_MessageBox.Show("ひかり電話ＣＴＩスマートコネクトのインストールに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }
                else
                {
                    // バージョンアップのチェック

                    Version msi_file_version = new Version("0.0.0");
                    // Both versions default to 0.0.0 so that they have values even if parsing
                    // fails.
                    Version installed_version = new Version("0.0.0");
                    // This call sits outside the try below, so an error opening the bundled .msi
                    // or reading its version reaches Main's outer catch and ends startup.
                    string str_msi_ver = get_msi_version(appPath + "\\SmartConnect.msi");
                    bool update_flg = false;
                    // If either string fails to parse, the catch leaves update_flg false and no
                    // update is offered. For example, a bundled "1.2.0" against an installed
                    // "1.1.5" compares greater, so the flag is set.
                    try
                    {
                        msi_file_version = new Version(str_msi_ver);
                        installed_version = new Version(sms_version);
                        if (msi_file_version > installed_version)
                        {
                            update_flg = true;
                        }
                    }
                    catch
                    { }

                    if (update_flg)
                    {
                        if (Logs_MessageBox.Show("ひかり電話ＣＴＩスマートコネクトのアップデートが必要です。\r\n\r\n" +
                        "　　利用可能な新しいバージョン　　　　　" + msi_file_version + "\r\n" +
                        "　　現在インストールされているバージョン　　" + installed_version + "\r\n\r\n" +
                        "　　今すぐアップデートする場合は　　「はい」\r\n" +
                        "　　後でアップデートする場合は　　 「いいえ」\r\n\r\n" +
                        "　　を選択してください。",
                        "追加アップデートの確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            try
                            {
                                //アップデート用プロセス起動
                                string suPath = Path.Combine(Application.StartupPath, "Hikari_Denwa_CTI_ServiceUpdate.exe");
                                // VisualStudio の実行ファイルがある場合は上書きしてしまうので、デバッグ用にパスを付け替える
                                if (!File.Exists(suPath))
                                {
                                    // When the updater is not next to the executable, the path
                                    // falls back to the updater project's Debug output three
                                    // folders up.
                                    string debug_str = @"\..\..\..\Hikari_Denwa_CTI_ServiceUpdate\bin\Debug";
                                    suPath = Path.Combine(Application.StartupPath + debug_str, "Hikari_Denwa_CTI_ServiceUpdate.exe");
                                }
                                // サポートサービス停止してから
                                Process Support_Service_OFF = Process.Start(suPath, "SmartConnectService OFF");
                                Support_Service_OFF.WaitForExit();

                                //アンインストール
                                Process p = Process.Start("msiexec", "/qb /x " + sms_guid);
                                p.WaitForExit();
                                //追加インストール
                                Process p2 = Process.Start("msiexec", "/qb /i \"" + appPath + "\\SmartConnect.msi\"");
                                p2.WaitForExit();
                            }
                            catch
                            {
                                // Any exception in the stop, uninstall or reinstall sequence shows
                                // this message and ends startup, even partway through the
                                // sequence.
                                Logs_MessageBox.Show("ひかり電話ＣＴＩスマートコネクトのアップデートに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }
                        }
                    }
                }



                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Run blocks until the main form closes, so everything below is shutdown work.
                Application.Run(new Main());


                // プロファイルのアプリケーションフォルダのSDFならバックアップする
                if (System.IO.File.Exists(iDataPath) == true)
                {
                    // Overwrites the previous backup in My Documents on each exit.
                    System.IO.File.Copy(iDataPath, iDir + @"\Hikari Denwa CTI\db_backup\hd_cti.sdf", true);
                }

                // 念のためプロファイルのアプリケーションフォルダのSDF以外は削除し、EXE終了時に残すゴミはない前提とする
                var allfiles = Directory.EnumerateFiles(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\EVNENIA.JP\ひかり電話ＣＴＩ", "*", SearchOption.AllDirectories);
                foreach (string fN in allfiles)
                {
                    if (fN.IndexOf("hd_cti.sdf") < 0 && fN.IndexOf(Path.DirectorySeparatorChar + "Logs") < 0)
                    {
                        System.IO.File.Delete(fN);
                    }
                }

                logger.Debug("ひかり電話ＣＴＩが終了しました。");
            }
            catch (Exception ee)
            {
                // Any exception not handled above is shown with its message text.
                Logs_MessageBox.Show(ee.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // The check compares the message text itself, so it only matches when the runtime
                // reports this error in the same language.
                if (ee.Message == "構成システムを初期化できませんでした。")
                {
                    Logs_MessageBox.Show("何らかの原因で設定ファイルが壊れたようです。\r\n" +
                        "自動復旧を試みますので、システムは一旦再起動します。\r\n\r\n" +
                        "次回システム起動時に内部データベースより強制リストアを行います。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // This opens the per-user configuration file. A leftover .old copy is deleted
                    // first, because File.Move throws if the target already exists. The current
                    // file is then moved aside so the next start sees no user config.
                    Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                    if (File.Exists(objConfig.FilePath))
                    {
                        if (File.Exists(objConfig.FilePath + ".old"))
                        {
                            File.Delete(objConfig.FilePath + ".old");
                        }
                        File.Move(objConfig.FilePath, objConfig.FilePath + ".old");
                    }
                    // Restart starts a new instance and closes this one. The new instance's
                    // duplicate check waits up to about one second for this process to exit.
                    Application.Restart();
                }
            }
        }

        /// <summary>
        /// Returns true after scanning the Uninstall registry keys and setting the presence flags
        /// and the product code and version fields. On a 64-bit OS it opens the 64-bit registry
        /// view and reads both the native key and the Wow6432Node key, so it sees entries written
        /// by 32-bit and 64-bit installers. On a 32-bit OS only the native key is read. Any
        /// exception shows its message and returns false, and Main then exits.
        /// </summary>
        static bool install_check()
        {
            try
            {
                if (System.Environment.Is64BitOperatingSystem)
                {
                    // 64bit
                    RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

                    string subkey1 = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                    RegistryKey key1 = localKey.OpenSubKey(subkey1, false);
                    if (key1 != null)
                    {
                        string[] keyNames1 = key1.GetSubKeyNames();
                        // すべてのサブキーについて表示名をチェック
                        foreach (string keyName in keyNames1)
                        {
                            // An entry without DisplayName is matched by its key name instead. The
                            // switch needs an exact, case-sensitive match.
                            string appName = null;

                            // The full path is reopened from the hive root, so each subkey name is
                            // read relative to the Uninstall key.
                            RegistryKey subKey = localKey.OpenSubKey(subkey1 + "\\" + keyName, false);
                            if (subKey.GetValue("DisplayName") != null) appName = subKey.GetValue("DisplayName").ToString();
                            else appName = keyName;
                            // Filtered entries are skipped before matching, so they can never set
                            // a flag.
                            if (is_ignored_app(keyName, appName)) continue; // システム系インストール情報を除外したため
                            switch (appName)
                            {
                                case "Microsoft Server Speech Platform Runtime (x86)":
                                    ms_speech_runtime_x86 = true;
                                    break;
                                case "Microsoft Server Speech Platform Runtime (x64)":
                                    ms_speech_runtime_x64 = true;
                                    break;
                                case "Microsoft Server Speech Text to Speech Voice (ja-JP, Haruka)":
                                    ms_speech_voice = true;
                                    break;
                                case "Microsoft Server Speech Recognition Language - TELE (ja-JP)":
                                    ms_speech_recong = true;
                                    break;
                                case "ひかり電話ＣＴＩスマートコネクト":
                                    agm_smart_connect = true;
                                    sms_guid = keyName;
                                    // GetValue returns null when DisplayVersion is missing, and
                                    // ToString then throws. The catch below turns this into a
                                    // false result, which stops startup.
                                    sms_version = subKey.GetValue("DisplayVersion").ToString();
                                    break;
                            }                    
                        }
                    }

                    // Because localKey is the 64-bit view, this explicit Wow6432Node path reaches
                    // the entries that 32-bit installers wrote. The matching is the same as for
                    // the native key; if a package appears in both keys, the later match only sets
                    // the same flag again.
                    string subkey2 = "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                    RegistryKey key2 = localKey.OpenSubKey(subkey2, false);
                    if (key2 != null)
                    {
                        string[] keyNames2 = key2.GetSubKeyNames();
                        // すべてのサブキーについて表示名をチェック
                        foreach (string keyName in keyNames2)
                        {
                            string appName = null;

                            RegistryKey subKey = localKey.OpenSubKey(subkey2 + "\\" + keyName, false);
                            if (subKey.GetValue("DisplayName") != null) appName = subKey.GetValue("DisplayName").ToString();
                            else appName = keyName;
                            if (is_ignored_app(keyName, appName)) continue; // システム系インストール情報を除外したため
                            switch (appName)
                            {
                                case "Microsoft Server Speech Platform Runtime (x86)":
                                    ms_speech_runtime_x86 = true;
                                    break;
                                case "Microsoft Server Speech Platform Runtime (x64)":
                                    ms_speech_runtime_x64 = true;
                                    break;
                                case "Microsoft Server Speech Text to Speech Voice (ja-JP, Haruka)":
                                    ms_speech_voice = true;
                                    break;
                                case "Microsoft Server Speech Recognition Language - TELE (ja-JP)":
                                    ms_speech_recong = true;
                                    break;
                                case "ひかり電話ＣＴＩスマートコネクト":
                                    agm_smart_connect = true;
                                    sms_guid = keyName;
                                    sms_version = subKey.GetValue("DisplayVersion").ToString();
                                    break;
                            }
                        }
                    }  
                }
                else
                {
                    // 32bit
                    string subkey1 = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                    // On a 32-bit OS there is no separate 32-bit key, so only the native key is
                    // scanned.
                    RegistryKey key1 = Registry.LocalMachine.OpenSubKey(subkey1, false);
                    if (key1 != null)
                    {
                        string[] keyNames1 = key1.GetSubKeyNames();
                        // すべてのサブキーについて表示名をチェック
                        foreach (string keyName in keyNames1)
                        {
                            string appName = null;

                            RegistryKey subKey = Registry.LocalMachine.OpenSubKey(subkey1 + "\\" + keyName, false);
                            if (subKey.GetValue("DisplayName") != null) appName = subKey.GetValue("DisplayName").ToString();
                            else appName = keyName;
                            if (is_ignored_app(keyName, appName)) continue; // システム系インストール情報を除外したため
                            switch (appName)
                            {
                                case "Microsoft Server Speech Platform Runtime (x86)":
                                    ms_speech_runtime_x86 = true;
                                    break;
                                case "Microsoft Server Speech Platform Runtime (x64)":
                                    ms_speech_runtime_x64 = true;
                                    break;
                                case "Microsoft Server Speech Text to Speech Voice (ja-JP, Haruka)":
                                    ms_speech_voice = true;
                                    break;
                                case "Microsoft Server Speech Recognition Language - TELE (ja-JP)":
                                    ms_speech_recong = true;
                                    break;
                                case "ひかり電話ＣＴＩスマートコネクト":
                                    agm_smart_connect = true;
                                    sms_guid = keyName;
                                    sms_version = subKey.GetValue("DisplayVersion").ToString();
                                    break;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ee)
            { 
                Logs_MessageBox.Show(ee.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Returns true for entries that should not be matched: key names starting with "KB", or
        /// display names wrapped in braces. An entry without DisplayName has its key name in
        /// appName, so a brace-wrapped key name is filtered too.
        /// </summary>
        static bool is_ignored_app(string subKey, string appName)
        {
            // KBはシステムアップデート情報, {～}はシステム系のインストール情報のため除外する
            if (subKey.StartsWith("KB")) return true;
            else if (appName.StartsWith("{") && appName.EndsWith("}")) return true;
            else return false;
        }

        /// <summary>
        /// Reads the ProductVersion property from an .msi file through the Windows Installer COM
        /// automation object. Open mode 0 opens the database read-only.
        /// </summary>
        static string get_msi_version(string msi_fpath)
        {
            Type msiInstallerType = Type.GetTypeFromProgID("WindowsInstaller.Installer");
            WindowsInstaller.Installer msiInstaller = (WindowsInstaller.Installer)Activator.CreateInstance(msiInstallerType);

            WindowsInstaller.Database msiDatabase = msiInstaller.OpenDatabase(msi_fpath, 0);
            // The query selects the single Value column, and record fields are 1-based, so
            // record[1] is that value. If no row matches, Fetch gives no record and indexing it
            // throws to the caller.
            WindowsInstaller.View msiDBView = msiDatabase.OpenView("SELECT `Value` FROM `Property` WHERE `Property`='ProductVersion'");

            WindowsInstaller.Record record = null;
            msiDBView.Execute(record);
            record = msiDBView.Fetch();

            return (record[1].ToString());
        }

        /// <summary>
        /// Returns true when the Release value exists under the v4 Full key in the 32-bit registry
        /// view. The value's number is not checked, so only its presence counts. The using block
        /// disposes the subkey, which is null when the key is missing.
        /// </summary>
        private static bool Check_DotNetFramwork45_FromRegistry()
        {
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private static string CheckFor45DotVersion(int releaseKey)
        {
            if (releaseKey >= 393295)
            {
                return "4.6 or later";
            }
            if ((releaseKey >= 379893))
            {
                return "4.5.2 or later";
            }
            if ((releaseKey >= 378675))
            {
                return "4.5.1 or later";
            }
            if ((releaseKey >= 378389))
            {
                return "4.5 or later";
            }
            // This line should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            return "No 4.5 or later version detected";
        }
    }
}
