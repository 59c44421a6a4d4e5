/*
 * Handles the picture parts of the main popup form: the customer picture viewer, three attachment
 * slots, a hand-drawing slot, and four combo boxes filled from the customer table. Each attachment
 * slot N has four pieces of state: pic_temp_N, txt_file_name_N, gazou_path_N and del_gazou_path_N.
 * Inserting copies the picked file into the per-user application-data folder as temp_master_N plus
 * its extension and sets the name, the path and the picture. Deleting clears those three and
 * records the old name in del_gazou_path_N. Viewing turns a bare file name into a full path before
 * opening a dialog. This code only sets the path fields and never reads them.
 */
using GhostscriptSharp;
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Net.Mail;
using System.Data.SqlServerCe;
using Microsoft.VisualBasic;
using MailKit.Net.Smtp;
using MimeKit;

namespace Hikari_Denwa_CTI_Popup {
	public partial class PopMain : Form {
		/// <summary>
		/// Works out which file to pass to pict_form. If txt_filename holds a bare file name that
		/// exists under Documents\Hikari Denwa CTI\picture\, that full path is used; otherwise the
		/// text is passed as it is. For example, "a.jpg" becomes Documents\Hikari Denwa
		/// CTI\picture\a.jpg when that file exists. After the dialog closes, the picture box is
		/// refreshed from txt_filename. A non-empty name that File.Exists cannot find leaves the
		/// box unchanged.
		/// </summary>
		void pic_image_Click( object sender, EventArgs e ) {
			try {
				string image_location = this.txt_filename.Text;
				string doc_folder = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
				string picture_folder = doc_folder + "\\Hikari Denwa CTI\\picture\\";
				if ( !String.IsNullOrEmpty( this.txt_filename.Text ) ) {
					// Path.GetFileName returns its input unchanged only when the input has no
					// directory part. "a.jpg" passes this test, but "C:\x\a.jpg" does not and is
					// used unchanged.
					if ( Path.GetFileName( this.txt_filename.Text ) == this.txt_filename.Text ) {
						if ( File.Exists( picture_folder + Path.GetFileName( this.txt_filename.Text ) ) ) {
							image_location = picture_folder + Path.GetFileName( this.txt_filename.Text );
						}
					}
				}
				// ShowDialog blocks, so the refresh below runs only after the user closes the
				// picture dialog.
				pict_form frm = new pict_form( this.txt_id.Text, image_location );
				frm.ShowDialog( this );
				frm.Close();
				frm.Dispose();
				if ( !String.IsNullOrEmpty( this.txt_filename.Text ) ) {
					// This check uses the text itself, not the picture-folder path resolved above,
					// so a bare name is looked up relative to the current working directory.
					if ( File.Exists( this.txt_filename.Text ) ) {
						this.pic_image.Image = null;
						this.pic_image.ImageLocation = this.txt_filename.Text;
					}
				} else {
					// An empty name shows the built-in placeholder resource and clears
					// ImageLocation, so no old path stays behind.
					this.pic_image.Image = Properties.Resources.l_070;
					this.pic_image.ImageLocation = "";
				}
			} catch ( System.Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Fills cmb_busyo with the distinct non-null busyo values in m_kokyaku, sorted by busyo.
		/// The connection string comes from the App_Data setting. Returns true only when the whole
		/// result was read. On any exception it shows the message and returns false, and the list
		/// may then be empty or partly filled.
		/// </summary>
		bool set_cmb_busyo() {
			SqlCeConnection SQLCn = new SqlCeConnection( Properties.Settings.Default.App_Data );
			SqlCeCommand SQLCm = null;
			SqlCeDataReader SQLDr = null;
			bool result = false;
			try {
				// Clearing first means repeated calls replace the list instead of adding
				// duplicates to it.
				this.cmb_busyo.Items.Clear();
				// GROUP BY turns repeated values into one entry, so rows "B", "A", "B" give the
				// items "A", "B".
				SQLCm = new SqlCeCommand( "SELECT busyo FROM m_kokyaku WHERE busyo IS NOT NULL GROUP BY busyo ORDER BY busyo", SQLCn );
				SQLCm.Connection.Open();
				SQLDr = SQLCm.ExecuteReader();
				while ( SQLDr.Read() ) {
					if ( SQLDr[0].ToString() != null ) {
						this.cmb_busyo.Items.Add( SQLDr[0].ToString() );
					}
				}
				result = true;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			} finally {
				// The reader is closed before the connection it reads from. Each is checked for
				// null because an exception can happen before either is opened.
				if ( SQLDr != null ) {
					SQLDr.Close();
					SQLDr.Dispose();
				}
				if ( SQLCn != null ) {
					SQLCn.Close();
					SQLCn.Dispose();
				}
			}
			return result;
		}
		/// <summary>
		/// Same steps as set_cmb_busyo, but for the distinct non-null yakusyoku values and
		/// cmb_yakusyoku. It returns false after showing the error if the query fails.
		/// </summary>
		bool set_cmb_yakusyoku() {
			SqlCeConnection SQLCn = new SqlCeConnection( Properties.Settings.Default.App_Data );
			SqlCeCommand SQLCm = null;
			SqlCeDataReader SQLDr = null;
			bool result = false;
			try {
				this.cmb_yakusyoku.Items.Clear();
				// GROUP BY with ORDER BY gives each yakusyoku value once, in sorted order.
				SQLCm = new SqlCeCommand( "SELECT yakusyoku FROM m_kokyaku WHERE yakusyoku IS NOT NULL GROUP BY yakusyoku ORDER BY yakusyoku", SQLCn );
				SQLCm.Connection.Open();
				SQLDr = SQLCm.ExecuteReader();
				while ( SQLDr.Read() ) {
					if ( SQLDr[0].ToString() != null ) {
						this.cmb_yakusyoku.Items.Add( SQLDr[0].ToString() );
					}
				}
				result = true;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			} finally {
				if ( SQLDr != null ) {
					SQLDr.Close();
					SQLDr.Dispose();
				}
				if ( SQLCn != null ) {
					SQLCn.Close();
					SQLCn.Dispose();
				}
			}
			return result;
		}
		/// <summary>
		/// Same steps as set_cmb_busyo, but for the distinct non-null renrakusaki values and
		/// cmb_renrakusaki.
		/// </summary>
		bool set_cmb_renrakusaki() {
			SqlCeConnection SQLCn = new SqlCeConnection( Properties.Settings.Default.App_Data );
			SqlCeCommand SQLCm = null;
			SqlCeDataReader SQLDr = null;
			bool result = false;
			try {
				// Clearing first keeps a second call from doubling the entries.
				this.cmb_renrakusaki.Items.Clear();
				SQLCm = new SqlCeCommand( "SELECT renrakusaki FROM m_kokyaku WHERE renrakusaki IS NOT NULL GROUP BY renrakusaki ORDER BY renrakusaki", SQLCn );
				SQLCm.Connection.Open();
				SQLDr = SQLCm.ExecuteReader();
				while ( SQLDr.Read() ) {
					if ( SQLDr[0].ToString() != null ) {
						this.cmb_renrakusaki.Items.Add( SQLDr[0].ToString() );
					}
				}
				result = true;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			} finally {
				if ( SQLDr != null ) {
					SQLDr.Close();
					SQLDr.Dispose();
				}
				if ( SQLCn != null ) {
					SQLCn.Close();
					SQLCn.Dispose();
				}
			}
			return result;
		}
		/// <summary>
		/// Same steps as set_cmb_busyo, but for the distinct non-null renraku_houhou values and
		/// cmb_renraku_houhou.
		/// </summary>
		bool set_cmb_renraku_houhou() {
			SqlCeConnection SQLCn = new SqlCeConnection( Properties.Settings.Default.App_Data );
			SqlCeCommand SQLCm = null;
			SqlCeDataReader SQLDr = null;
			bool result = false;
			try {
				this.cmb_renraku_houhou.Items.Clear();
				SQLCm = new SqlCeCommand( "SELECT renraku_houhou FROM m_kokyaku WHERE renraku_houhou IS NOT NULL GROUP BY renraku_houhou ORDER BY renraku_houhou", SQLCn );
				SQLCm.Connection.Open();
				SQLDr = SQLCm.ExecuteReader();
				while ( SQLDr.Read() ) {
					if ( SQLDr[0].ToString() != null ) {
						this.cmb_renraku_houhou.Items.Add( SQLDr[0].ToString() );
					}
				}
				result = true;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			} finally {
				// The reader is closed before its connection, the same order as in the other three
				// fill methods.
				if ( SQLDr != null ) {
					SQLDr.Close();
					SQLDr.Dispose();
				}
				if ( SQLCn != null ) {
					SQLCn.Close();
					SQLCn.Dispose();
				}
			}
			return result;
		}
		/// <summary>
		/// Application.DoEvents handles the messages already waiting, such as painting, before
		/// focus moves to btn_close once the form is first shown.
		/// </summary>
		void PopMain_Shown( object sender, EventArgs e ) {
			Application.DoEvents();
			this.btn_close.Focus();
		}
		/// <summary>
		/// The grid's IME mode is set on every cell entry, so Japanese input starts in hiragana
		/// whichever cell the user moves to.
		/// </summary>
		void dgv_ichiran_CellEnter( object sender, DataGridViewCellEventArgs e ) {
			this.dgv_ichiran.ImeMode = ImeMode.Hiragana;
		}
		/// <summary>
		/// Adds a picture to slot 1. If a picture is already shown, the user must confirm replacing
		/// it. Cancelling either prompt leaves everything unchanged. The picked file is copied into
		/// the application-data folder as temp_master_1 plus its extension. Only after the copy
		/// succeeds are the name box, gazou_path_1 and the picture set. A failed copy is caught and
		/// shown, and it leaves all three as they were.
		/// </summary>
		void btn_temp_insert_1_Click( object sender, EventArgs e ) {
			try {
				if ( this.pic_temp_1.Image != null ) {
					if ( Logs_MessageBox.Show( "既に画像が追加されていますが、\r\n追加してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
						return;
					}
				}
				OpenFileDialog Dlg = new OpenFileDialog();
				Dlg.FileName = "";
				Dlg.Filter = "画像ファイル|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff;*.tif|すべてのファイル|*.*";
				Dlg.Title = "画像ファイルを指定してください。";
				Dlg.CheckPathExists = true;
				Dlg.RestoreDirectory = true;
				if ( Dlg.ShowDialog() != DialogResult.OK ) {
					Dlg.Dispose();
					Cursor.Current = Cursors.Default;
					return;
				}
				string app_folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
				// The extension is taken from the picked file. For example, C:\x\photo.PNG becomes
				// temp_master_1.PNG. A later file with a different extension gets a different
				// name, so it does not overwrite this copy.
				string temp_path = app_folder + "temp_master_1" + Path.GetExtension( Dlg.FileName );
				// The overwrite flag lets a second insert with the same extension replace the
				// earlier copy instead of throwing.
				File.Copy( Dlg.FileName, temp_path, true );
				Dlg.Dispose();
				this.txt_file_name_1.Text = Path.GetFileName( temp_path );
				this.gazou_path_1 = temp_path;
				this.pic_temp_1.ImageLocation = temp_path;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Clears slot 1 after a confirmation. No file is deleted here. The old name is kept in
		/// del_gazou_path_1, and the name box and gazou_path_1 are emptied. Only the most recent
		/// deleted name is kept. Deleting again after a new insert replaces it.
		/// </summary>
		void btn_temp_delete_1_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_1.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if ( Logs_MessageBox.Show( "画像を削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
					return;
				}
				this.pic_temp_1.Image = null;
				this.pic_temp_1.ImageLocation = "";
				this.del_gazou_path_1 = this.txt_file_name_1.Text;
				this.txt_file_name_1.Text = "";
				this.gazou_path_1 = "";
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Saves the picture shown in slot 1 to a path the user chooses. It writes the decoded
		/// image held by pic_temp_1 in the format given by the chosen extension, not a copy of the
		/// original file's bytes. For example, "out.jpg" is written as JPEG even if the slot was
		/// loaded from a PNG.
		/// </summary>
		void btn_temp_download_1_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_1.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if ( Logs_MessageBox.Show( "画像をダウンロードします。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
					return;
				}
				SaveFileDialog Dlg = new SaveFileDialog();
				Dlg.FileName = "";
				Dlg.Filter = "BMP形式|*.bmp|GIF形式|*.gif|JPEG形式|*.jpeg|PNG形式|*.png|TIFF形式|*.tiff";
				Dlg.Title = "画像ファイル名と保存先を指定してください。";
				Dlg.CheckPathExists = true;
				Dlg.RestoreDirectory = true;
				if ( Dlg.ShowDialog() != DialogResult.OK ) {
					Dlg.Dispose();
					Cursor.Current = Cursors.Default;
					return;
				}
				Dlg.Dispose();
				// The extension comes from the full chosen name. "C:\out\a.tiff" gives ".tiff",
				// which ToUpper makes ".TIFF".
				string ext = Path.GetExtension( Dlg.FileName );
				// The extension is compared in upper case, so ".png" and ".PNG" both match. The
				// five extensions offered by the filter have a case, with ".jpg" and ".tif" as
				// their short forms.
				switch ( ext.ToUpper() ) {
					case ".BMP":
						this.pic_temp_1.Image.Save( Dlg.FileName, ImageFormat.Bmp );
						break;
					case ".GIF":
						this.pic_temp_1.Image.Save( Dlg.FileName, ImageFormat.Gif );
						break;
					case ".JPG":
					case ".JPEG":
						this.pic_temp_1.Image.Save( Dlg.FileName, ImageFormat.Jpeg );
						break;
					case ".PNG":
						this.pic_temp_1.Image.Save( Dlg.FileName, ImageFormat.Png );
						break;
					case ".TIF":
					case ".TIFF":
						this.pic_temp_1.Image.Save( Dlg.FileName, ImageFormat.Tiff );
						break;
				}
				Logs_MessageBox.Show( "画像をダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information );
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same as btn_temp_insert_1_Click, but for slot 2. It copies to temp_master_2 plus the
		/// picked extension and sets txt_file_name_2, gazou_path_2 and pic_temp_2.
		/// </summary>
		void btn_temp_insert_2_Click( object sender, EventArgs e ) {
			try {
				if ( this.pic_temp_2.Image != null ) {
					if ( Logs_MessageBox.Show( "既に画像が追加されていますが、\r\n追加してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
						return;
					}
				}
				OpenFileDialog Dlg = new OpenFileDialog();
				Dlg.FileName = "";
				Dlg.Filter = "画像ファイル|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff;*.tif|すべてのファイル|*.*";
				Dlg.Title = "画像ファイルを指定してください。";
				Dlg.CheckPathExists = true;
				Dlg.RestoreDirectory = true;
				if ( Dlg.ShowDialog() != DialogResult.OK ) {
					Dlg.Dispose();
					Cursor.Current = Cursors.Default;
					return;
				}
				string app_folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
				// The slot number in the copy name keeps the three slots' files apart in the one
				// shared folder.
				string temp_path = app_folder + "temp_master_2" + Path.GetExtension( Dlg.FileName );
				File.Copy( Dlg.FileName, temp_path, true );
				Dlg.Dispose();
				this.txt_file_name_2.Text = Path.GetFileName( temp_path );
				this.gazou_path_2 = temp_path;
				this.pic_temp_2.ImageLocation = temp_path;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same as btn_temp_delete_1_Click, but for slot 2. It keeps the old name in
		/// del_gazou_path_2 and empties the slot's name, path and picture.
		/// </summary>
		void btn_temp_delete_2_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_2.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if ( Logs_MessageBox.Show( "画像を削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
					return;
				}
				this.pic_temp_2.Image = null;
				this.pic_temp_2.ImageLocation = "";
				this.del_gazou_path_2 = this.txt_file_name_2.Text;
				this.txt_file_name_2.Text = "";
				this.gazou_path_2 = "";
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same as btn_temp_download_1_Click, but for slot 2. It saves the image held by pic_temp_2
		/// in the format of the chosen extension.
		/// </summary>
		void btn_temp_download_2_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_2.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if ( Logs_MessageBox.Show( "画像をダウンロードします。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
					return;
				}
				SaveFileDialog Dlg = new SaveFileDialog();
				Dlg.FileName = "";
				Dlg.Filter = "BMP形式|*.bmp|GIF形式|*.gif|JPEG形式|*.jpeg|PNG形式|*.png|TIFF形式|*.tiff";
				Dlg.Title = "画像ファイル名と保存先を指定してください。";
				Dlg.CheckPathExists = true;
				Dlg.RestoreDirectory = true;
				if ( Dlg.ShowDialog() != DialogResult.OK ) {
					Dlg.Dispose();
					Cursor.Current = Cursors.Default;
					return;
				}
				Dlg.Dispose();
				string ext = Path.GetExtension( Dlg.FileName );
				// ".jpg" and ".jpeg" both map to JPEG, and ".tif" and ".tiff" both map to TIFF, as
				// in slot 1.
				switch ( ext.ToUpper() ) {
					case ".BMP":
						this.pic_temp_2.Image.Save( Dlg.FileName, ImageFormat.Bmp );
						break;
					case ".GIF":
						this.pic_temp_2.Image.Save( Dlg.FileName, ImageFormat.Gif );
						break;
					case ".JPG":
					case ".JPEG":
						this.pic_temp_2.Image.Save( Dlg.FileName, ImageFormat.Jpeg );
						break;
					case ".PNG":
						this.pic_temp_2.Image.Save( Dlg.FileName, ImageFormat.Png );
						break;
					case ".TIF":
					case ".TIFF":
						this.pic_temp_2.Image.Save( Dlg.FileName, ImageFormat.Tiff );
						break;
				}
				Logs_MessageBox.Show( "画像をダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information );
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same as btn_temp_insert_1_Click, but for slot 3. It copies to temp_master_3 plus the
		/// picked extension and sets txt_file_name_3, gazou_path_3 and pic_temp_3.
		/// </summary>
		void btn_temp_insert_3_Click( object sender, EventArgs e ) {
			try {
				if ( this.pic_temp_3.Image != null ) {
					if ( Logs_MessageBox.Show( "既に画像が追加されていますが、\r\n追加してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
						return;
					}
				}
				OpenFileDialog Dlg = new OpenFileDialog();
				Dlg.FileName = "";
				Dlg.Filter = "画像ファイル|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff;*.tif|すべてのファイル|*.*";
				Dlg.Title = "画像ファイルを指定してください。";
				Dlg.CheckPathExists = true;
				Dlg.RestoreDirectory = true;
				if ( Dlg.ShowDialog() != DialogResult.OK ) {
					Dlg.Dispose();
					Cursor.Current = Cursors.Default;
					return;
				}
				string app_folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
				string temp_path = app_folder + "temp_master_3" + Path.GetExtension( Dlg.FileName );
				// Overwrites any earlier slot-3 copy with the same extension.
				File.Copy( Dlg.FileName, temp_path, true );
				Dlg.Dispose();
				this.txt_file_name_3.Text = Path.GetFileName( temp_path );
				this.gazou_path_3 = temp_path;
				this.pic_temp_3.ImageLocation = temp_path;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same as btn_temp_delete_1_Click, but for slot 3. It keeps the old name in
		/// del_gazou_path_3 and empties the slot.
		/// </summary>
		void btn_temp_delete_3_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_3.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if ( Logs_MessageBox.Show( "画像を削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
					return;
				}
				this.pic_temp_3.Image = null;
				this.pic_temp_3.ImageLocation = "";
				this.del_gazou_path_3 = this.txt_file_name_3.Text;
				this.txt_file_name_3.Text = "";
				this.gazou_path_3 = "";
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same as btn_temp_download_1_Click, but for slot 3. It saves the image held by
		/// pic_temp_3.
		/// </summary>
		void btn_temp_download_3_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_3.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				if ( Logs_MessageBox.Show( "画像をダウンロードします。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
					return;
				}
				SaveFileDialog Dlg = new SaveFileDialog();
				Dlg.FileName = "";
				Dlg.Filter = "BMP形式|*.bmp|GIF形式|*.gif|JPEG形式|*.jpeg|PNG形式|*.png|TIFF形式|*.tiff";
				Dlg.Title = "画像ファイル名と保存先を指定してください。";
				Dlg.CheckPathExists = true;
				Dlg.RestoreDirectory = true;
				if ( Dlg.ShowDialog() != DialogResult.OK ) {
					Dlg.Dispose();
					Cursor.Current = Cursors.Default;
					return;
				}
				Dlg.Dispose();
				string ext = Path.GetExtension( Dlg.FileName );
				switch ( ext.ToUpper() ) {
					case ".BMP":
						this.pic_temp_3.Image.Save( Dlg.FileName, ImageFormat.Bmp );
						break;
					case ".GIF":
						this.pic_temp_3.Image.Save( Dlg.FileName, ImageFormat.Gif );
						break;
					case ".JPG":
					case ".JPEG":
						this.pic_temp_3.Image.Save( Dlg.FileName, ImageFormat.Jpeg );
						break;
					case ".PNG":
						this.pic_temp_3.Image.Save( Dlg.FileName, ImageFormat.Png );
						break;
					case ".TIF":
					case ".TIFF":
						this.pic_temp_3.Image.Save( Dlg.FileName, ImageFormat.Tiff );
						break;
				}
				Logs_MessageBox.Show( "画像をダウンロードしました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information );
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Starts a hand drawing for slot 1. The template tegaki_master.bmp, found by a path
		/// relative to the working directory, is copied over tegaki_master_1.bmp in the
		/// application-data folder. Each insert therefore starts again from a blank template and
		/// replaces the earlier drawing. The copy is opened in Paint, and the name,
		/// tegaki_gazou_path_1 and the picture are set only after Paint exits. If the template is
		/// missing, the copy throws and the error is shown.
		/// </summary>
		void btn_tegaki_insert_1_Click( object sender, EventArgs e ) {
			try {
				if ( this.pic_tegaki_1.Image != null ) {
					if ( Logs_MessageBox.Show( "既に画像が追加されていますが、\r\n追加してもよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) != DialogResult.OK ) {
						return;
					}
				}
				string app_folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
				string tegakisyori_gazou_path = app_folder + "tegaki_master_1.bmp";
				File.Copy( "tegaki_master.bmp", tegakisyori_gazou_path, true );
				Process ps = new Process();
				ps.StartInfo.FileName = "MSPAINT.EXE";
				// The path is wrapped in quotes so that a folder name with spaces reaches Paint as
				// one argument.
				ps.StartInfo.Arguments = "\"" + tegakisyori_gazou_path + "\"";
				ps.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
				ps.Start();
				// WaitForExit blocks the UI thread, so this form does not respond until Paint is
				// closed. The picture box then loads the saved drawing.
				ps.WaitForExit();
				ps.Dispose();
				this.txt_tegaki_file_name_1.Text = Path.GetFileName( tegakisyori_gazou_path );
				this.tegaki_gazou_path_1 = tegakisyori_gazou_path;
				this.pic_tegaki_1.ImageLocation = tegakisyori_gazou_path;
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Shows slot 1's picture in temp_form. A bare file name is looked for first in
		/// Documents\Hikari Denwa CTI\gazoutemp\. If it is not there, the application-data folder
		/// is used without checking whether the file exists. For example, "temp_master_1.png" that
		/// is not in gazoutemp resolves to the application-data copy made by
		/// btn_temp_insert_1_Click. A name that includes a directory is passed unchanged.
		/// </summary>
		void pic_temp_1_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_1.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				string file_name = this.txt_file_name_1.Text;
				string doc_folder = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
				string gazoutemp_folder = doc_folder + "\\Hikari Denwa CTI\\gazoutemp\\";
				if ( !String.IsNullOrEmpty( this.txt_file_name_1.Text ) ) {
					if ( Path.GetFileName( this.txt_file_name_1.Text ) == this.txt_file_name_1.Text ) {
						if ( File.Exists( gazoutemp_folder + Path.GetFileName( this.txt_file_name_1.Text ) ) ) {
							file_name = gazoutemp_folder + Path.GetFileName( this.txt_file_name_1.Text );
						} else {
							string app_folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
							file_name = app_folder + Path.GetFileName( this.txt_file_name_1.Text );
						}
					}
				}
				// The dialog is modal. Close and Dispose run after the user dismisses it.
				temp_form frm = new temp_form( file_name );
				frm.ShowDialog( this );
				frm.Close();
				frm.Dispose();
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same lookup as pic_temp_1_Click, for txt_file_name_2: the gazoutemp folder first, then
		/// the application-data folder.
		/// </summary>
		void pic_temp_2_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_2.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				string file_name = this.txt_file_name_2.Text;
				string doc_folder = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
				string gazoutemp_folder = doc_folder + "\\Hikari Denwa CTI\\gazoutemp\\";
				if ( !String.IsNullOrEmpty( this.txt_file_name_2.Text ) ) {
					// Only a name without a directory part is resolved. A full path is passed to
					// temp_form as it is.
					if ( Path.GetFileName( this.txt_file_name_2.Text ) == this.txt_file_name_2.Text ) {
						if ( File.Exists( gazoutemp_folder + Path.GetFileName( this.txt_file_name_2.Text ) ) ) {
							file_name = gazoutemp_folder + Path.GetFileName( this.txt_file_name_2.Text );
						} else {
							string app_folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
							file_name = app_folder + Path.GetFileName( this.txt_file_name_2.Text );
						}
					}
				}
				temp_form frm = new temp_form( file_name );
				frm.ShowDialog( this );
				frm.Close();
				frm.Dispose();
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Same lookup as pic_temp_1_Click, for txt_file_name_3: the gazoutemp folder first, then
		/// the application-data folder.
		/// </summary>
		void pic_temp_3_Click( object sender, EventArgs e ) {
			try {
				if ( String.IsNullOrEmpty( this.txt_file_name_3.Text ) ) {
					Logs_MessageBox.Show( "画像が登録されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				string file_name = this.txt_file_name_3.Text;
				string doc_folder = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
				string gazoutemp_folder = doc_folder + "\\Hikari Denwa CTI\\gazoutemp\\";
				if ( !String.IsNullOrEmpty( this.txt_file_name_3.Text ) ) {
					if ( Path.GetFileName( this.txt_file_name_3.Text ) == this.txt_file_name_3.Text ) {
						if ( File.Exists( gazoutemp_folder + Path.GetFileName( this.txt_file_name_3.Text ) ) ) {
							file_name = gazoutemp_folder + Path.GetFileName( this.txt_file_name_3.Text );
						} else {
							// This fallback does not check that the file exists, so a missing file
							// is handed to temp_form as it is.
							string app_folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
							file_name = app_folder + Path.GetFileName( this.txt_file_name_3.Text );
						}
					}
				}
				temp_form frm = new temp_form( file_name );
				frm.ShowDialog( this );
				frm.Close();
				frm.Dispose();
			} catch ( Exception ex ) {
				Logs_MessageBox.Show( ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
	}
}
