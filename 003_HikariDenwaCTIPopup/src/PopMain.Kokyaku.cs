/*
 * Handles the customer record screen: loading one customer into the form, showing its photo, memo,
 * image and PDF attachments, and saving the record when the register button is pressed. The
 * register handler validates the inputs and asks exist_check_kokyaku_for_DB whether the ID exists,
 * which decides between insert and update. An update first passes latest_check_for_kokyaku_db. The
 * handler then writes the changed history rows, refreshes old_rowver and calls save_picture.
 * load_picture reads the file-name boxes that select_kokyaku_from_DB fills, and records full paths
 * in fields that save_picture later copies to per-ID names; the del_ fields queue files for
 * deletion. Each method reports errors in a message box and then returns false or returns early.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using MailKit;
using MimeKit;
using MimeKit.Text;

namespace Hikari_Denwa_CTI_Popup {
	public partial class PopMain : System.Windows.Forms.Form {

		// 登録ボタンクリック
		private void btn_input_Click(object sender, System.EventArgs e) {

			// Every exit path puts the default cursor back. Any exception from the checks or the
			// database helpers lands in the catch at the bottom, which shows its message and
			// returns.
			try {

				// マウスをビジー状態のカーソルに設定
				Cursor.Current = Cursors.WaitCursor;

				//***********************************
				// 入力項目をチェックする
				//***********************************
				if (string.IsNullOrEmpty(this.txt_id.Text.Trim())) {
					//顧客IDが空の場合
					Logs_MessageBox.Show("顧客IDが未入力のため、更新できません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Each failed check switches to the first tab and focuses the offending box
					// before returning. Nothing is written unless every check passes, in this
					// order: ID present, numeric, not negative, company name, company kana, phone
					// 1, birth date.
					this.tab_kokyaku.SelectedTab = this.tabPage1;
					this.txt_id.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				if(!Validation.IsNumeric(this.txt_id.Text.Trim())) {
					//顧客IDが数値ではない場合
					Logs_MessageBox.Show("顧客IDが数値ではありません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tab_kokyaku.SelectedTab = this.tabPage1;
					this.txt_id.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				// long.Parse throws on text it cannot read as a long, which ends in the catch. An
				// ID that IsNumeric accepts but that is below zero is rejected here.
				if (long.Parse(this.txt_id.Text.Trim()) < 0) {
					//顧客IDがマイナスの場合
					Logs_MessageBox.Show("顧客IDにマイナス値は使用できません。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tab_kokyaku.SelectedTab = this.tabPage1;
					this.txt_id.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				if (string.IsNullOrEmpty(this.txt_corp_name.Text.Trim())) {
					//会社名が空の場合
					Logs_MessageBox.Show("会社名が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tab_kokyaku.SelectedTab = this.tabPage1;
					this.txt_corp_name.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				if (string.IsNullOrEmpty(this.txt_corp_kana.Text.Trim())) {
					//会社名ふりがなが空の場合
					Logs_MessageBox.Show("会社名ふりがなが未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tab_kokyaku.SelectedTab = this.tabPage1;
					this.txt_corp_kana.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				// Hyphens and spaces are removed before the empty test, so a box holding only
				// separators such as "- -" counts as empty, while "03-1234-5678" passes.
				if (string.IsNullOrEmpty(this.txt_tel1.Text.Replace("-", "").Replace(" ","").Trim())) {
					//電話1が空の場合
					Logs_MessageBox.Show("電話1が未入力です。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tab_kokyaku.SelectedTab = this.tabPage1;
					this.txt_tel1.Focus();
					Cursor.Current = Cursors.Default;
					return;
				}

				// This literal is the box's text when nothing has been typed into the date mask.
				// An empty birth date therefore skips all three date checks and is allowed.
				if (this.txt_s_date.Text != "    年  月  日") {
					DateTime dt;
					//DateTime型への変換可否チェック
					if (!DateTime.TryParse(txt_s_date.Text, out dt)) {
						Logs_MessageBox.Show("生年月日の入力に誤りがあります。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.tab_kokyaku.SelectedTab = this.tabPage1;
						this.txt_s_date.Focus();
						Cursor.Current = Cursors.Default;
						return;
					}
					//日付の形式が正しくない場合
					//入力された値が半角空白の場合は年月日全て半角空白で返ってくるため、年月日間のみチェック
					if (this.txt_s_date.Text.IndexOf(" ") != -1) {
						Logs_MessageBox.Show("生年月日の入力に誤りがあります。（日付形式エラー）", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.tab_kokyaku.SelectedTab = this.tabPage1;
						this.txt_s_date.Focus();
						Cursor.Current = Cursors.Default;
						return;
					}
					//年が正しくない場合
					if (dt.Year < 1753) {
						Logs_MessageBox.Show("生年月日の入力に誤りがあります。（年範囲エラー）", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.tab_kokyaku.SelectedTab = this.tabPage1;
						this.txt_s_date.Focus();
						Cursor.Current = Cursors.Default;
						return;
					}
				}

				//***********************************
				// 入力チェックOKのため、情報を更新する
				//***********************************
				int cnt;
				//入力した顧客情報のIDが登録されているか確認する
				cnt = exist_check_kokyaku_for_DB(this.txt_id.Text);
				// cnt comes from exist_check_kokyaku_for_DB. Above zero means the ID exists and
				// the row is updated, zero means a new row is inserted, and below zero means the
				// check itself failed.
				if (cnt > 0) {
					//登録済みのため更新を行う
					if(Logs_MessageBox.Show("このデータを更新しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
						Cursor.Current = Cursors.Default;
						return;
					}

					//排他制御チェックを行う
					if (!latest_check_for_kokyaku_db(this.txt_id.Text)) {
						//このデータは、先に更新されているため、処理を抜ける
						this.lbl_message.Visible = true;
						// latest_check_for_kokyaku_db returned false, so the form switches to a
						// state where the register button and every attachment insert and delete
						// button are hidden and only the sync button is shown. The user has to
						// resync before saving again.
						this.btn_douki.Visible = true;
						this.btn_input.Visible = false;
						this.btn_tegaki_insert_1.Visible = false;
						this.btn_tegaki_insert_2.Visible = false;
						this.btn_tegaki_insert_3.Visible = false;
						this.btn_tegaki_delete_1.Visible = false;
						this.btn_tegaki_delete_2.Visible = false;
						this.btn_tegaki_delete_3.Visible = false;
						this.btn_temp_insert_1.Visible = false;
						this.btn_temp_insert_2.Visible = false;
						this.btn_temp_insert_3.Visible = false;
						this.btn_temp_delete_1.Visible = false;
						this.btn_temp_delete_2.Visible = false;
						this.btn_temp_delete_3.Visible = false;
						this.btn_pdf_insert_1.Visible = false;
						this.btn_pdf_insert_2.Visible = false;
						this.btn_pdf_insert_3.Visible = false;
						this.btn_pdf_delete_1.Visible = false;
						this.btn_pdf_delete_2.Visible = false;
						this.btn_pdf_delete_3.Visible = false;
						Logs_MessageBox.Show("他のユーザーによって先に更新された可能性があります。\r\nもう一度、「最新の情報に更新」を行ってから、入力し直してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Cursor.Current = Cursors.Default;
						return;
					}
				} else {
					//未登録のレコードのため、新規登録するか一応確認する
					if(Logs_MessageBox.Show("この顧客IDは未登録です。新規登録しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
						Cursor.Current = Cursors.Default;
						return;
					}
				}

				// A negative count from the existence check stops here without writing anything.
				if (cnt < 0) {
					//エラー
					Cursor.Current = Cursors.Default;
					return;
				}

				//顧客情報を更新する
				if (cnt == 0) {
					// The customer row is written before the history rows and the files. A failure
					// here leaves those untouched, but a failure in a later step leaves this row
					// already written.
					if(!insert_kokyaku_db()) {
						Cursor.Current = Cursors.Default;
						return;
					}
				} else {
					if(!update_kokyaku_db()) {
						Cursor.Current = Cursors.Default;
						return;
					}
				}

				//対応履歴を削除する
				if(!delete_taiou_rireki_db(this.txt_id.Text, this.del_list)) {
					Cursor.Current = Cursors.Default;
					return;
				}
				//対応履歴情報を更新する
				for (int i = 0; i < this.dgv_ichiran.RowCount; i++) {
					// Only rows whose 変更フラグ cell is "1" are written. The deletions from del_list
					// have already run above, before these inserts and updates.
					if (this.dgv_ichiran.Rows[i].Cells["変更フラグ"].Value.ToString() == "1") {
						string id = this.txt_id.Text;
						string incoming = this.dgv_ichiran.Rows[i].Cells["着信日時"].Value.ToString();
						string title = this.dgv_ichiran.Rows[i].Cells["件名"].Value.ToString();
						string content = this.dgv_ichiran.Rows[i].Cells["内容"].Value.ToString();
						string status = this.dgv_ichiran.Rows[i].Cells["ステータス"].Value.ToString();
						// A row whose 着信日時 does not parse as a date is skipped without a message.
						// For a parsed row, the customer ID and the raw incoming text are passed
						// to the existence check: a count of zero inserts the row and any positive
						// count updates it.
						if (DateTime.TryParse(incoming, out DateTime dt)) {
							//同一行(顧客ベース)に、同一着信日時のデータが存在しているか確認する
							int cnt2 = exist_check_taiou_rireki_for_DB(id, incoming);
							if (cnt2 < 0) {
								//エラー
								Cursor.Current = Cursors.Default;
								return;
							} else if (cnt2 == 0) {
								//登録されていないレコードのため登録する
								if (!insert_taiou_rireki_db(id, incoming, title, content, status)) {
									Cursor.Current = Cursors.Default;
									return;
								}
							} else {
								//登録されているレコードのため更新する
								if (!update_taiou_rireki_db(id, incoming, title, content, status)) {
									Cursor.Current = Cursors.Default;
									return;
								}
							}
						}
					}
				}

				//最新のrowverをメンバに保持
				this.old_rowver = this.get_rowver_for_kokyaku_db(this.txt_id.Text);

				//画像を保存する
				if (!save_picture()) {
					// Files are saved after the database writes and after old_rowver has been
					// refreshed. A file failure returns without the success message, while the
					// database changes and the new version stay in place.
					Cursor.Current = Cursors.Default;
					return;
				}

				// cnt still holds the existence count taken before the save, which picks the
				// updated or registered message.
				if (cnt > 0) {
					Logs_MessageBox.Show("更新しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
				} else {
					Logs_MessageBox.Show("登録しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}

				//マウスカーソルを通常に戻す
				Cursor.Current = Cursors.Default;

			} catch (Exception ex) {
				//例外エラー
				Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				//マウスカーソルを通常に戻す
				Cursor.Current = Cursors.Default;
				return;
			}
		}

		//写真画像の読込
		private bool load_picture() {
			// Builds each PictureBox from the file names now in the form's text boxes. It also
			// records full paths in gazou_path_N, tegaki_gazou_path_N and pdf_path_N, which
			// save_picture later compares with its per-ID target names to decide what to copy.
			string path;

			try {
				// SpecialFolder.Personal is the user's Documents folder. Each kind of attachment
				// has its own subfolder under Hikari Denwa CTI.
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\picture\\";

				//写真画像
				if (!String.IsNullOrEmpty(this.txt_filename.Text)) {
					// The photo is shown only when the stored name has no directory part and the
					// file exists in the picture folder. A full path, such as a file chosen but
					// not yet saved, gets the default image instead.
					if (Path.GetFileName(this.txt_filename.Text) == this.txt_filename.Text) {
						if (File.Exists(path + Path.GetFileName(this.txt_filename.Text))) {
							// Image is cleared so that the PictureBox loads from ImageLocation
							// rather than keeping the previous bitmap.
							this.pic_image.Image = null;
							this.pic_image.ImageLocation = path + Path.GetFileName(this.txt_filename.Text);
						} else {
							//ファイルが存在しないばあいは、デフォルトのイメージを設定
							this.pic_image.Image = Properties.Resources.l_070;
							this.pic_image.ImageLocation = "";
						}
					} else {
						//ファイルが存在しないばあいは、デフォルトのイメージを設定
						this.pic_image.Image = Properties.Resources.l_070;
						this.pic_image.ImageLocation = "";
					}
				} else {
					//ファイルが存在しないばあいは、デフォルトのイメージを設定
					this.pic_image.Image = Properties.Resources.l_070;
					this.pic_image.ImageLocation = "";
				}

				//手書きメモ
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\tegaki\\";

				//手書きメモ1
				if (!string.IsNullOrEmpty(this.txt_tegaki_file_name_1.Text)) {
					// Path.GetFileName drops any directory part, so only the name is looked up in
					// the tegaki folder. When the name is set but the file is missing, the box and
					// the path field keep whatever they held before.
					if (File.Exists(path + Path.GetFileName(this.txt_tegaki_file_name_1.Text))) {
						this.pic_tegaki_1.ImageLocation = path + Path.GetFileName(this.txt_tegaki_file_name_1.Text);
						// Example: for the name 12_1.bmp this field holds the path
						// tegaki\12_1.bmp, which equals save_picture's target for ID 12. A later
						// save then copies nothing for this slot.
						this.tegaki_gazou_path_1 = path + Path.GetFileName(this.txt_tegaki_file_name_1.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_tegaki_1.Image = null;
					this.pic_tegaki_1.ImageLocation = "";
				}

				//手書きメモ2
				if (!string.IsNullOrEmpty(this.txt_tegaki_file_name_2.Text)) {
					if (File.Exists(path + Path.GetFileName(this.txt_tegaki_file_name_2.Text))) {
						this.pic_tegaki_2.ImageLocation = path + Path.GetFileName(this.txt_tegaki_file_name_2.Text);
						this.tegaki_gazou_path_2 = path + Path.GetFileName(this.txt_tegaki_file_name_2.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_tegaki_2.Image = null;
					this.pic_tegaki_2.ImageLocation = "";
				}

				//手書きメモ3
				if (!string.IsNullOrEmpty(this.txt_tegaki_file_name_3.Text)) {
					if (File.Exists(path + Path.GetFileName(this.txt_tegaki_file_name_3.Text))) {
						this.pic_tegaki_3.ImageLocation = path + Path.GetFileName(this.txt_tegaki_file_name_3.Text);
						this.tegaki_gazou_path_3 = path + Path.GetFileName(this.txt_tegaki_file_name_3.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_tegaki_3.Image = null;
					this.pic_tegaki_3.ImageLocation = "";
				}

				//直近の送信履歴
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\gazoutemp\\";

				//直近の送信履歴1
				if (!string.IsNullOrEmpty(this.txt_file_name_1.Text)) {
					// Same pattern as the handwritten memos, using the gazoutemp folder. Here the
					// original extension is kept, because save_picture reuses it when building its
					// target name.
					if (File.Exists(path + Path.GetFileName(this.txt_file_name_1.Text))) {
						this.pic_temp_1.ImageLocation = path + Path.GetFileName(this.txt_file_name_1.Text);
						this.gazou_path_1 = path + Path.GetFileName(this.txt_file_name_1.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_temp_1.Image = null;
					this.pic_temp_1.ImageLocation = "";
				}

				//直近の送信履歴2
				if (!string.IsNullOrEmpty(this.txt_file_name_2.Text)) {
					if (File.Exists(path + Path.GetFileName(this.txt_file_name_2.Text))) {
						this.pic_temp_2.ImageLocation = path + Path.GetFileName(this.txt_file_name_2.Text);
						this.gazou_path_2 = path + Path.GetFileName(this.txt_file_name_2.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_temp_2.Image = null;
					this.pic_temp_2.ImageLocation = "";
				}

				//直近の送信履歴3
				if (!string.IsNullOrEmpty(this.txt_file_name_3.Text)) {
					if (File.Exists(path + Path.GetFileName(this.txt_file_name_3.Text))) {
						this.pic_temp_3.ImageLocation = path + Path.GetFileName(this.txt_file_name_3.Text);
						this.gazou_path_3 = path + Path.GetFileName(this.txt_file_name_3.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_temp_3.Image = null;
					this.pic_temp_3.ImageLocation = "";
				}

				//PDF
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\pdf\\";
				string curdir;
				string tempdir;

				//PDF正本1
				if (!string.IsNullOrEmpty(this.txt_pdf_file_name_1.Text)) {
					if (File.Exists(path + Path.GetFileName(this.txt_pdf_file_name_1.Text))) {
						// GeneratePageThumb is given bare file names, so the current directory is
						// switched to tempdir first and put back after, also when the copy or the
						// thumbnail throws. SetCurrentDirectory also throws when tempdir does not
						// exist, which ends in the catch and returns false.
						curdir = Directory.GetCurrentDirectory();
						tempdir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
						Directory.SetCurrentDirectory(tempdir);
						try {
							// Each slot's source is copied under a fixed name, overwriting the
							// copy left by an earlier load. The thumbnail JPEG is written next to
							// it in tempdir and shown from there.
							File.Copy(path + Path.GetFileName(this.txt_pdf_file_name_1.Text), tempdir + "pdf_master_1.pdf", true);
							GhostscriptSharp.GhostscriptWrapper.GeneratePageThumb("pdf_master_1.pdf", "pdf_master_1.jpg", 1, 100, 100, 0, 0);
							this.pic_pdf_1.ImageLocation = tempdir + "pdf_master_1.jpg";
						} finally {
							Directory.SetCurrentDirectory(curdir);
						}
						// pdf_path_1 is set only after the copy and the thumbnail succeed. An
						// exception skips it and ends in the catch.
						this.pdf_path_1 = path + Path.GetFileName(this.txt_pdf_file_name_1.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_pdf_1.Image = null;
					this.pic_pdf_1.ImageLocation = "";
				}

				//PDF正本2
				if (!string.IsNullOrEmpty(this.txt_pdf_file_name_2.Text)) {
					// Slots 2 and 3 repeat slot 1, each with its own fixed temp names, so the
					// three thumbnails do not overwrite one another.
					if (File.Exists(path + Path.GetFileName(this.txt_pdf_file_name_2.Text))) {
						curdir = Directory.GetCurrentDirectory();
						tempdir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
						Directory.SetCurrentDirectory(tempdir);
						try {
							File.Copy(path + Path.GetFileName(this.txt_pdf_file_name_2.Text), tempdir + "pdf_master_2.pdf", true);
							GhostscriptSharp.GhostscriptWrapper.GeneratePageThumb("pdf_master_2.pdf", "pdf_master_2.jpg", 1, 100, 100, 0, 0);
							this.pic_pdf_2.ImageLocation = tempdir + "pdf_master_2.jpg";
						} finally {
							Directory.SetCurrentDirectory(curdir);
						}
						this.pdf_path_2 = path + Path.GetFileName(this.txt_pdf_file_name_2.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_pdf_2.Image = null;
					this.pic_pdf_2.ImageLocation = "";
				}

				//PDF正本3
				if (!string.IsNullOrEmpty(this.txt_pdf_file_name_3.Text)) {
					if (File.Exists(path + Path.GetFileName(this.txt_pdf_file_name_3.Text))) {
						curdir = Directory.GetCurrentDirectory();
						tempdir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNENIA.JP\\ひかり電話ＣＴＩ\\";
						Directory.SetCurrentDirectory(tempdir);
						try {
							File.Copy(path + Path.GetFileName(this.txt_pdf_file_name_3.Text), tempdir + "pdf_master_3.pdf", true);
							GhostscriptSharp.GhostscriptWrapper.GeneratePageThumb("pdf_master_3.pdf", "pdf_master_3.jpg", 1, 100, 100, 0, 0);
							this.pic_pdf_3.ImageLocation = tempdir + "pdf_master_3.jpg";
						} finally {
							Directory.SetCurrentDirectory(curdir);
						}
						this.pdf_path_3 = path + Path.GetFileName(this.txt_pdf_file_name_3.Text);
					}
				} else {
					//ファイル名が空の場合、画像を削除する
					this.pic_pdf_3.Image = null;
					this.pic_pdf_3.ImageLocation = "";
				}

				return true;

			} catch (Exception ex) {
				//例外エラー
				Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// An exception stops processing at the slot where it happened. Slots handled
				// before it keep their new images and paths, and the caller receives false.
				return false;
			}
		}

		//画像のファイル保存
		private bool save_picture() {
			// For each folder in turn, new or changed attachments are first copied to per-ID
			// names, their name boxes are set to those bare names and their pending fields are
			// cleared. After that, the files queued in that folder's del_ fields are deleted.
			string path;

			try {
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\picture\\";

				//写真画像
				if (!string.IsNullOrEmpty(this.txt_filename.Text)) {
					// A name with a directory part is a newly chosen file. It is copied to
					// picture\{id}{ext} unless it already is that path; for example,
					// C:\img\face.jpg for ID 42 becomes picture\42.jpg. txt_filename itself is
					// left unchanged here.
					if (Path.GetFileName(this.txt_filename.Text) != this.txt_filename.Text) {
						//ファイル名がパスと一致しない(アップロードした画像)場合は、写真フォルダへ画像をコピーする
						if (this.txt_filename.Text != path + this.txt_id.Text + Path.GetExtension(this.txt_filename.Text)) {
							//アップロードした画像は、写真フォルダへ画像をコピーする
							File.Copy(this.txt_filename.Text, path + this.txt_id.Text + Path.GetExtension(this.txt_filename.Text), true);
						}
					}
				} else {
					//写真画像が登録されていない場合は削除
					string[] delfile = Directory.GetFiles(path, this.txt_id.Text + ".*");
					// An empty name deletes every file in the picture folder named as the ID plus
					// any extension, for example 42.jpg and 42.png for ID 42.
					foreach (string item in delfile) {
						File.Delete(item);
					}
				}
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\gazoutemp\\";

				//直近の送信履歴1
				if (!string.IsNullOrEmpty(this.gazou_path_1)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.gazou_path_1 != path + this.txt_id.Text + "_1" + Path.GetExtension(this.gazou_path_1)) {
						// Example: for ID 42, a gazou_path_1 of C:\scan\a.png is copied to
						// gazoutemp\42_1.png, the box becomes 42_1.png and the field is cleared,
						// so the next save skips it. A path already equal to the target is neither
						// copied nor cleared.
						File.Copy(this.gazou_path_1, path + this.txt_id.Text + "_1" + Path.GetExtension(this.gazou_path_1), true);
						this.txt_file_name_1.Text = this.txt_id.Text + "_1" + Path.GetExtension(this.gazou_path_1);
						this.gazou_path_1 = "";
					}
				}

				//直近の送信履歴2
				if (!string.IsNullOrEmpty(this.gazou_path_2)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.gazou_path_2 != path + this.txt_id.Text + "_2" + Path.GetExtension(this.gazou_path_2)) {
						File.Copy(this.gazou_path_2, path + this.txt_id.Text + "_2" + Path.GetExtension(this.gazou_path_2), true);
						this.txt_file_name_2.Text = this.txt_id.Text + "_2" + Path.GetExtension(this.gazou_path_2);
						this.gazou_path_2 = "";
					}
				}

				//直近の送信履歴3
				if (!string.IsNullOrEmpty(this.gazou_path_3)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.gazou_path_3 != path + this.txt_id.Text + "_3" + Path.GetExtension(this.gazou_path_3)) {
						File.Copy(this.gazou_path_3, path + this.txt_id.Text + "_3" + Path.GetExtension(this.gazou_path_3), true);
						this.txt_file_name_3.Text = this.txt_id.Text + "_3" + Path.GetExtension(this.gazou_path_3);
						this.gazou_path_3 = "";
					}
				}

				//削除された直近の送信履歴
				if (!string.IsNullOrEmpty(this.del_gazou_path_1)) {
					// Only the file-name part of the queued path is used, so the delete always
					// targets the gazoutemp folder. Each field is cleared after its delete so that
					// it runs only once.
					File.Delete(path + Path.GetFileName(this.del_gazou_path_1));
					this.del_gazou_path_1 = "";
				}
				if (!string.IsNullOrEmpty(this.del_gazou_path_2)) {
					File.Delete(path + Path.GetFileName(this.del_gazou_path_2));
					this.del_gazou_path_2 = "";
				}
				if (!string.IsNullOrEmpty(this.del_gazou_path_3)) {
					File.Delete(path + Path.GetFileName(this.del_gazou_path_3));
					this.del_gazou_path_3 = "";
				}

				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\tegaki\\";

				//手書きメモ1
				if (!string.IsNullOrEmpty(this.tegaki_gazou_path_1)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.tegaki_gazou_path_1 != path + this.txt_id.Text + "_1.bmp") {
						// Handwritten memos always get a .bmp target name, whatever the source
						// file's extension.
						File.Copy(this.tegaki_gazou_path_1, path + this.txt_id.Text + "_1.bmp", true);
						this.txt_tegaki_file_name_1.Text = this.txt_id.Text + "_1.bmp";
						this.tegaki_gazou_path_1 = "";
					}
				}

				//手書きメモ2
				if (!string.IsNullOrEmpty(this.tegaki_gazou_path_2)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.tegaki_gazou_path_2 != path + this.txt_id.Text + "_2.bmp") {
						File.Copy(this.tegaki_gazou_path_2, path + this.txt_id.Text + "_2.bmp", true);
						this.txt_tegaki_file_name_2.Text = this.txt_id.Text + "_2.bmp";
						this.tegaki_gazou_path_2 = "";
					}
				}

				//手書きメモ3
				if (!string.IsNullOrEmpty(this.tegaki_gazou_path_3)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.tegaki_gazou_path_3 != path + this.txt_id.Text + "_3.bmp") {
						File.Copy(this.tegaki_gazou_path_3, path + this.txt_id.Text + "_3.bmp", true);
						this.txt_tegaki_file_name_3.Text = this.txt_id.Text + "_3.bmp";
						this.tegaki_gazou_path_3 = "";
					}
				}

				//削除された手書きメモ1
				if (!string.IsNullOrEmpty(this.del_tegaki_gazou_path_1)) {
					File.Delete(path + Path.GetFileName(this.del_tegaki_gazou_path_1));
					this.del_tegaki_gazou_path_1 = "";
				}

				//削除された手書きメモ2
				if (!string.IsNullOrEmpty(this.del_tegaki_gazou_path_2)) {
					File.Delete(path + Path.GetFileName(this.del_tegaki_gazou_path_2));
					this.del_tegaki_gazou_path_2 = "";
				}

				//削除された手書きメモ3
				if (!string.IsNullOrEmpty(this.del_tegaki_gazou_path_3)) {
					File.Delete(path + Path.GetFileName(this.del_tegaki_gazou_path_3));
					this.del_tegaki_gazou_path_3 = "";
				}

				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Hikari Denwa CTI\\pdf\\";

				//PDF正本1
				if (!string.IsNullOrEmpty(this.pdf_path_1)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.pdf_path_1 != path + this.txt_id.Text + "_1.pdf") {
						// PDF originals follow the same copy-and-rename rule, with a fixed .pdf
						// extension in the target name.
						File.Copy(this.pdf_path_1, path + this.txt_id.Text + "_1.pdf", true);
						this.txt_pdf_file_name_1.Text = this.txt_id.Text + "_1.pdf";
						this.pdf_path_1 = "";
					}
				}

				//PDF正本2
				if (!string.IsNullOrEmpty(this.pdf_path_2)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.pdf_path_2 != path + this.txt_id.Text + "_2.pdf") {
						File.Copy(this.pdf_path_2, path + this.txt_id.Text + "_2.pdf", true);
						this.txt_pdf_file_name_2.Text = this.txt_id.Text + "_2.pdf";
						this.pdf_path_2 = "";
					}
				}

				//PDF正本3
				if (!string.IsNullOrEmpty(this.pdf_path_3)) {
					//ファイル名が異なる場合はフォルダにコピーしてファイル名を保存する
					if (this.pdf_path_3 != path + this.txt_id.Text + "_3.pdf") {
						File.Copy(this.pdf_path_3, path + this.txt_id.Text + "_3.pdf", true);
						this.txt_pdf_file_name_3.Text = this.txt_id.Text + "_3.pdf";
						this.pdf_path_3 = "";
					}
				}

				//削除されたPDF正本1
				if (!string.IsNullOrEmpty(this.del_pdf_path_1)) {
					// Queued PDF deletions also use only the file-name part, resolved against the
					// pdf folder.
					File.Delete(path + Path.GetFileName(this.del_pdf_path_1));
					this.del_pdf_path_1 = "";
				}

				//削除されたPDF正本2
				if (!string.IsNullOrEmpty(this.del_pdf_path_2)) {
					File.Delete(path + Path.GetFileName(this.del_pdf_path_2));
					this.del_pdf_path_2 = "";
				}

				//削除されたPDF正本3
				if (!string.IsNullOrEmpty(this.del_pdf_path_3)) {
					File.Delete(path + Path.GetFileName(this.del_pdf_path_3));
					this.del_pdf_path_3 = "";
				}

				return true;

			} catch (Exception ex) {
				//例外エラー
				Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Any copies and deletes done before the exception stay done, and the pending
				// fields of later slots stay set. btn_input_Click then returns without its success
				// message.
				return false;
			}
		}

		//顧客情報のSQL発行
		private bool select_kokyaku_from_DB(string id)
		{
			// Reads one customer row by ID and copies its columns into the form controls. The
			// file-name boxes filled here are what load_picture turns into images.
			bool ret = false;
			// The connection is opened outside the try, so a failure to open reaches the caller
			// instead of the message box. Once the connection is open, the finally closes it.
			SqlCeConnection cn = new SqlCeConnection(Properties.Settings.Default.App_Data);
			cn.Open();

			try {
				string sql = "";
				DataSet ds1 = new DataSet();

				//顧客テーブル取得
				sql = "SELECT * FROM m_kokyaku WHERE id = " + sql_atai(id, 2);
				// The adapter fills a single table. If no row matches, the form is left as it was
				// and the method still returns true.
				using (SqlCeDataAdapter da = new SqlCeDataAdapter(sql, cn)) {
					da.Fill(ds1);
					da.Dispose();
				}

				//顧客テーブルを情報を取得する
				if (ds1.Tables[0].Rows.Count > 0) {
					//基本情報を取得する
					this.txt_id.Text = ds1.Tables[0].Rows[0]["id"].ToString();
					this.txt_name.Text = ds1.Tables[0].Rows[0]["name"].ToString();
					this.txt_name_kana.Text = ds1.Tables[0].Rows[0]["name_kana"].ToString();
					this.txt_s_date.Text = ds1.Tables[0].Rows[0]["s_date"].ToString();
					// A sex code of "1" shows 男性 and "2" shows 女性. Any other value, including an
					// empty or NULL column (which ToString turns into an empty string), clears the
					// combo text.
					switch (ds1.Tables[0].Rows[0]["sex"].ToString()) {
						case "1":
							this.cmb_sex.Text = "男性";
							break;
						case "2":
							this.cmb_sex.Text = "女性";
							break;
						default:
							this.cmb_sex.Text = "";
							break;
					}
					this.txt_corp_name.Text = ds1.Tables[0].Rows[0]["corp_name"].ToString();
					this.txt_corp_kana.Text = ds1.Tables[0].Rows[0]["corp_name_kana"].ToString();
					this.cmb_busyo.Text = ds1.Tables[0].Rows[0]["busyo"].ToString();
					this.cmb_yakusyoku.Text = ds1.Tables[0].Rows[0]["yakusyoku"].ToString();
					this.cmb_renrakusaki.Text = ds1.Tables[0].Rows[0]["renrakusaki"].ToString();
					this.cmb_renraku_houhou.Text = ds1.Tables[0].Rows[0]["renraku_houhou"].ToString();
					this.txt_biko.Text = ds1.Tables[0].Rows[0]["biko"].ToString();

					//連絡先情報を取得する
					this.txt_yubin.Text = ds1.Tables[0].Rows[0]["yubin_no"].ToString();
					this.txt_jyusho1.Text = ds1.Tables[0].Rows[0]["jyusho1"].ToString();
					this.txt_jyusho2.Text = ds1.Tables[0].Rows[0]["jyusho2"].ToString();
					// Phone-type columns go through henkan_tel, with 1 for the three phones and
					// the fax and 2 for the mobile and IP phone. Convert.ToString turns a NULL
					// column into an empty string.
					this.txt_tel1.Text = this.henkan_tel(Convert.ToString(ds1.Tables[0].Rows[0]["tel1"]), 1);
					this.txt_tel2.Text = this.henkan_tel(Convert.ToString(ds1.Tables[0].Rows[0]["tel2"]), 1);
					this.txt_tel3.Text = this.henkan_tel(Convert.ToString(ds1.Tables[0].Rows[0]["tel3"]), 1);
					this.txt_fax.Text = this.henkan_tel(Convert.ToString(ds1.Tables[0].Rows[0]["fax"]), 1);
					this.txt_mobile.Text = this.henkan_tel(Convert.ToString(ds1.Tables[0].Rows[0]["mobile"]), 2);
					this.txt_ip_tel.Text = this.henkan_tel(Convert.ToString(ds1.Tables[0].Rows[0]["ip_tel"]), 2);
					this.txt_email.Text = ds1.Tables[0].Rows[0]["email"].ToString();
					this.txt_url.Text = ds1.Tables[0].Rows[0]["url"].ToString();

					// load_picture looks these names up in its per-kind folders. For the memo,
					// image and PDF slots it uses only the file-name part; the photo name must
					// contain no directory part at all.
					this.txt_filename.Text = ds1.Tables[0].Rows[0]["pict_file"].ToString();
					this.txt_tegaki_file_name_1.Text = ds1.Tables[0].Rows[0]["tegakimemo1"].ToString();
					this.txt_tegaki_file_name_2.Text = ds1.Tables[0].Rows[0]["tegakimemo2"].ToString();
					this.txt_tegaki_file_name_3.Text = ds1.Tables[0].Rows[0]["tegakimemo3"].ToString();
					this.txt_file_name_1.Text = ds1.Tables[0].Rows[0]["gazoutemp1"].ToString();
					this.txt_file_name_2.Text = ds1.Tables[0].Rows[0]["gazoutemp2"].ToString();
					this.txt_file_name_3.Text = ds1.Tables[0].Rows[0]["gazoutemp3"].ToString();
					this.txt_pdf_file_name_1.Text = ds1.Tables[0].Rows[0]["pdf1"].ToString();
					this.txt_pdf_file_name_2.Text = ds1.Tables[0].Rows[0]["pdf2"].ToString();
					this.txt_pdf_file_name_3.Text = ds1.Tables[0].Rows[0]["pdf3"].ToString();
				}

				ret = true;

			} catch (Exception ex) {
				//例外エラー
				Logs_MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ret = false;
			} finally {
				cn.Close();
			}
			return ret;
		}
	}
}
