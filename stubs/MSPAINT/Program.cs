// Windows の「ペイント」(MSPAINT.EXE) の代わり。ポップアップの手書きメモは MSPAINT.EXE に画像ファイルを渡して起動し、
// 終わるのを待ってからそのファイルを読み直す。ここでは画像を表示し、マウスで線を描き、閉じるときに同じファイルへ保存する。
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace MSPAINT
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new PaintForm(args.Length > 0 ? args[0] : ""));
        }
    }

    class PaintForm : Form
    {
        string path;
        Bitmap bmp;
        PictureBox pict = new PictureBox();
        Point last;
        bool changed = false;

        public PaintForm(string file)
        {
            // Windows のパス区切り (\) をこの OS の区切りにする
            path = file.Replace('\\', Path.DirectorySeparatorChar);
            // ファイルを掴んだままにしないようメモリに読み、白地の描ける形式 (32bpp) に写す。ファイルが無ければ白紙
            Image img = File.Exists(path) ? Image.FromStream(new MemoryStream(File.ReadAllBytes(path))) : null;
            bmp = img != null ? new Bitmap(img.Width, img.Height) : new Bitmap(640, 480);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                if (img != null) { g.DrawImage(img, 0, 0, img.Width, img.Height); img.Dispose(); }
            }
            Text = Path.GetFileName(path) + " - ペイント";
            pict.SizeMode = PictureBoxSizeMode.AutoSize;
            pict.Image = bmp;
            pict.MouseDown += (s, e) => last = e.Location;
            pict.MouseMove += pict_MouseMove;
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.Controls.Add(pict);
            // 「終了」で閉じる (閉じるときに保存する)
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("終了(&X)", null, (s, e) => Close());
            Controls.Add(panel);
            Controls.Add(menu);
            ClientSize = new Size(Math.Min(bmp.Width, 1000), Math.Min(bmp.Height, 700) + menu.Height);
            FormClosing += PaintForm_FormClosing;
        }

        // 左ボタンを押したまま動かすと黒い線を描く
        void pict_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen pen = new Pen(Color.Black, 3))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.DrawLine(pen, last, e.Location);
            }
            last = e.Location;
            changed = true;
            pict.Invalidate();
        }

        // 描いたときは閉じるときに同じファイルへ、拡張子の形式で保存する
        void PaintForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Real Paint asks whether to save changes on closing, but this stub writes them back
            // without asking, and with no file argument the drawing is lost.
            if (!changed || path == "") return;
            string ext = Path.GetExtension(path).ToLower();
            // Paint saves a .tif file as TIFF, but here any extension not listed, .tif included,
            // gets BMP bytes.
            ImageFormat f = ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ext == ".png" ? ImageFormat.Png : ext == ".gif" ? ImageFormat.Gif : ImageFormat.Bmp;
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, f);
                File.WriteAllBytes(path, ms.ToArray());
            }
        }
    }
}
