/*
 * Dialog that lets the user pick a hatch pattern for one ListViewItem row. The constructor reads
 * the row's color from sub-items 3 to 5 and its current pattern from sub-item 6. Load fills the
 * owner-drawn combo box and selects the matching entry, which fires comboBox1_SelectedIndexChanged
 * to paint the preview bitmap. The save button writes only the chosen pattern number back to
 * sub-item 6; the color is used just for the preview.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SynoTec.View;
using System.Drawing.Drawing2D;

namespace Peldevex
{
    public partial class Cfg4Hatch : Form
    {
        /// <summary>
        /// Text of the first combo entry; the draw and preview handlers compare Item1 with it to
        /// skip drawing a hatch for that entry.
        /// </summary>
        private const string NONE_STR = "(模様なし)";

        private ListViewItem item;
        private Color color;
        private int hatch;

        public Cfg4Hatch(ListViewItem item)
            : base()
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexDlg(this);

            // Bitmap the size of the picture box, redrawn by comboBox1_SelectedIndexChanged on
            // every selection.
            Bitmap img = new Bitmap(pictureBox1.Size.Width, pictureBox1.Size.Height);
            pictureBox1.Image = img;

            this.item = item;
            byte r, g, b, h;
            // A sub-item that is empty, not a number or outside 0 to 255 makes TryParse fail and
            // leaves 0, so such a row becomes black with pattern 0.
            byte.TryParse(item.SubItems[3].Text, out r);
            byte.TryParse(item.SubItems[4].Text, out g);
            byte.TryParse(item.SubItems[5].Text, out b);
            byte.TryParse(item.SubItems[6].Text, out h);
            color = Color.FromArgb(r, g, b);
            this.hatch = h;
        }

        private void Cfg4Hatch_Load(object sender, EventArgs e)
        {
            PeldevexForm.MoveFormToMouse(this);

            comboBox1.BeginUpdate();
            comboBox1.DisplayMember = "Item1";
            comboBox1.ValueMember = "Item2";
            // Items are Tuple<string, int> pairs of text and pattern number, and every handler
            // below casts them back to that type; the no-pattern entry carries 100.
            comboBox1.Items.Add(Tuple.Create(NONE_STR, 100));
            int lastv = -1;
            // Enum.GetValues returns values sorted, so names sharing a value sit next to each
            // other and the lastv check keeps only the first name of each value.
            foreach (object vo in Enum.GetValues(typeof(HatchStyle)))
            {
                int v = (int)vo;
                if (lastv == v) { continue; }
                lastv = v;
                comboBox1.Items.Add(Tuple.Create(vo.ToString(), v));
            }
            // Selecting the entry whose number equals the stored pattern fires
            // SelectedIndexChanged and draws the preview; if none matches, nothing is selected and
            // the preview stays blank.
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                var t = (Tuple<string, int>)comboBox1.Items[i];
                if (this.hatch == t.Item2)
                {
                    comboBox1.SelectedIndex = i;
                    break;
                }
            }
            comboBox1.EndUpdate();
        }

        private void Cfg4Hatch_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape arrives here from any control and closes the dialog as
            // cancelled.
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // With no selection the row is left unchanged, yet the dialog still closes with OK.
            if (comboBox1.SelectedItem != null)
            {                
                var selectedItem = (Tuple<string, int>)comboBox1.SelectedItem;
                item.SubItems[6].Text = selectedItem.Item2.ToString();
            }
            this.DialogResult = DialogResult.OK;
        }

        private void comboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            //インデックス不定のときは処理しない
            if (e.Index == -1)
            {
                e.DrawFocusRectangle();
                return;
            }

            //本来のフォント・描画域
            Font font = this.Font;
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;

            var item = (Tuple<string, int>)comboBox1.Items[e.Index];

            //本来の描画
            var hatchSquare = bounds;
            // A 25-pixel strip on the left is kept for the swatch and the text moves right of it;
            // bounds (0,0,190,16) leave text area (25,0,165,16).
            hatchSquare.Width = 25;
            bounds.Width -= hatchSquare.Width;
            bounds.X += hatchSquare.Width;

            if ((string)item.Item1 != NONE_STR)
            {
                // The swatch is inset in its strip, (0,0,25,16) becoming (3,2,21,12), then given a
                // 2-pixel black border and a black hatch over the item's back color.
                hatchSquare.Offset(3, 2);
                hatchSquare.Width -= 4;
                hatchSquare.Height -= 4;
                using (var brush = new HatchBrush((HatchStyle)item.Item2, Color.Black, e.BackColor))
                using (var pen = new Pen(Color.Black, 2.0f))
                {
                    g.DrawRectangle(pen, hatchSquare);
                    g.FillRectangle(brush, hatchSquare);
                }
            }
            if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
            {
                //選択されていないとき
                using (var bbrush = new SolidBrush(SystemColors.Window))
                using (var fbrush = new SolidBrush(SystemColors.WindowText))
                {
                    e.Graphics.FillRectangle(bbrush, bounds); //背景描画
                    e.Graphics.DrawString(item.Item1, font, fbrush, bounds); //文字描画
                }
            }
            else
            {
                //選択されているとき
                using (var bbrush = new SolidBrush(SystemColors.Highlight))
                using (var fbrush = new SolidBrush(SystemColors.HighlightText))
                {
                    e.Graphics.FillRectangle(bbrush, bounds); //背景描画
                    e.Graphics.DrawString(item.Item1, font, fbrush, bounds); //文字描画
                }
            }
            e.DrawFocusRectangle();
            return;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex == -1) { return; }

            var selectedItem = (Tuple<string, int>)comboBox1.SelectedItem;
            this.hatch = selectedItem.Item2;
            var hatchStyle = (HatchStyle)this.hatch;
            // Clears to the control color, fills with the row's color in the chosen hatch over a
            // transparent background, then centers sample text on top.
            using (Graphics g = Graphics.FromImage(pictureBox1.Image))
            {
                Rectangle rect = new Rectangle(0, 0, pictureBox1.Width, pictureBox1.Height);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.Clear(SystemColors.Control);
                if ((string)selectedItem.Item1 != NONE_STR)
                {
                    using (var brush = new HatchBrush(hatchStyle, color, Color.Transparent))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
                g.DrawString("文字もじモジ", Font, Brushes.Black, rect, sf);
                
            }
            // Drawing into the Image does not repaint the picture box by itself.
            pictureBox1.Invalidate();
            return;
        }
    }
}
