/*
 * Shows a modal dialog that edits a MailSettings object. The constructor keeps the caller's
 * instance, Form2_Load copies its values into the controls, and button1_Click writes them back and
 * sets DialogResult to OK. Cancel closes the form without writing anything back. Multi-line text
 * is stored with LF line ends and shown with CRLF, converted in both directions. Load also runs
 * the check box and track bar handlers so that dependent controls match the loaded values.
 */
using System;
using System.Windows.Forms;

using SynoTec;

namespace MailSetting
{
    /// <summary>
    /// フォーム２
    /// </summary>
    public partial class Form2 : Form
    {
        //メール設定
        private MailSettings mail_config;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Form2(MailSettings mailSettings)
        {
            InitializeComponent();

            // button1_Click later writes every edited value back through this same field.
            mail_config = mailSettings;

            // In free mode the two fixed-text boxes also become read-only, which leaves
            // textBoxScdNoneBody as the only editable multi-line box.
            if (PeldevexUtil.IsFreeMode()) {
                textBoxSetTop.ReadOnly = true;
                textBoxSetBottom.ReadOnly = true;
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {
            textBoxScdSubject.Text = mail_config.ScdSubject;                                //Subject
            // A multi-line TextBox breaks lines on CRLF, so stored LF line ends are widened here
            // and narrowed back in button1_Click.
            textBoxScdBody.Text = mail_config.ScdBody.Replace("\n", "\r\n");                //Body
            textBoxScdRepeatBody.Text = mail_config.ScdRepeatBody.Replace("\n", "\r\n");    //繰返し

            textBoxPriorSubject.Text = mail_config.PriorSubject;                            //PriorSubject
            textBoxPriorBody.Text = mail_config.PriorBody.Replace("\n", "\r\n");            //PriorBody

            textBoxScdNoneBody.Text = mail_config.ScdNoneBody.Replace("\n", "\r\n");        //スケジュールなし
            textBoxSetTop.Text = mail_config.SvcSetTop.Replace("\n", "\r\n");                    //定期送信
            textBoxSetBottom.Text = mail_config.SvcSetBottom.Replace("\n", "\r\n");             //定期送信
            textBoxInPriorBody.Text = mail_config.InPriorBody.Replace("\n", "\r\n");        //時間管理
            textBoxInBody.Text = mail_config.InBody.Replace("\n", "\r\n");                  //開始本文
            textBoxOutBody.Text = mail_config.OutBody.Replace("\n", "\r\n");                //終了本文

            checkBoxRiyMemo.Checked = mail_config.ShowRiyFreeMemo;                          //利用者フリーメモ表示
            // SelectedIndex must be -1, 0 or 1 because there are two items; any other value makes
            // the setter throw. A change raises comboBoxType_SelectedIndexChanged, which updates
            // textBoxUrl.Enabled.
            comboBoxType.SelectedIndex = mail_config.MailType;                              //メール形式
            textBoxUrl.Text = mail_config.Url;                                              //ベースURL
            
            // Setting Checked to its current value raises no CheckedChanged. In that case the
            // handler is called directly so that groupBox5.Enabled still follows the stored flag.
            if (checkBoxInOut.Checked == mail_config.InOutCheck) {
                checkBoxInOut_CheckedChanged(checkBoxInOut, EventArgs.Empty);
            }
            else {
                checkBoxInOut.Checked = mail_config.InOutCheck;                             //開始終了を有効にする
            }
            
            // Value must lie in 0..2, the track bar's range. A value set from code raises no
            // Scroll event, so the handler is called next to update label2.
            trackBar1.Value = mail_config.TargetLevel;                                      //送信対象
            trackBar1_Scroll(trackBar1, EventArgs.Empty);

            // Puts focus on OK rather than on the first text box in tab order.
            button1.Select();
        }

        /// <summary>
        /// OK
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            mail_config.ScdSubject = textBoxScdSubject.Text;                                        //Subject
            mail_config.ScdBody = textBoxScdBody.Text.Replace("\r\n", "\n");                        //Body
            mail_config.ScdRepeatBody = textBoxScdRepeatBody.Text.Replace("\r\n", "\n");            //繰返し

            mail_config.PriorSubject = textBoxPriorSubject.Text;                                    //PriorSubject
            mail_config.PriorBody = textBoxPriorBody.Text.Replace("\r\n", "\n");                    //PriorBody

            mail_config.ScdNoneBody = textBoxScdNoneBody.Text.Replace("\r\n", "\n");                //スケジュールなし
            mail_config.SvcSetTop = textBoxSetTop.Text.Replace("\r\n", "\n");                            //定期送信
            mail_config.SvcSetBottom = textBoxSetBottom.Text.Replace("\r\n", "\n");                     //定期送信
            mail_config.InPriorBody = textBoxInPriorBody.Text.Replace("\r\n", "\n");                //時間管理
            mail_config.InBody = textBoxInBody.Text.Replace("\r\n", "\n");                          //開始本文
            mail_config.OutBody = textBoxOutBody.Text.Replace("\r\n", "\n");                        //終了本文

            mail_config.ShowRiyFreeMemo = checkBoxRiyMemo.Checked;                                  //利用者フリーメモ表示
            mail_config.MailType = comboBoxType.SelectedIndex;                                      //メール形式
            // Only the URL is trimmed; the other texts are stored as typed.
            mail_config.Url = textBoxUrl.Text.Trim();                                               //ベースURL

            mail_config.InOutCheck = checkBoxInOut.Checked;                                         //開始終了管理を有効にする
            mail_config.TargetLevel = trackBar1.Value;                                              //対象

            // Setting DialogResult on a modal form closes it and tells the caller that the
            // settings were updated.
            DialogResult = DialogResult.OK;
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is the HTML mail entry, and the base URL can be edited only for that entry.
            textBoxUrl.Enabled = (comboBoxType.SelectedIndex == 1);
        }

        private void checkBoxInOut_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the feature off disables every control inside the start/end time group.
            groupBox5.Enabled = checkBoxInOut.Checked;
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // Higher values narrow the recipients. At 0 the label lists three roles, at 1 the last
            // role is dropped, and at 2 only the first role remains.
            switch (trackBar1.Value)
            {
                case 0:     //リーダー、一般、登録
                    label2.Text = "リーダー、一般、登録";
                    break;
                case 1:     //リーダー、一般
                    label2.Text = "リーダー、一般";
                    break;
                case 2:     //リーダー
                    label2.Text = "リーダー";
                    break;
            }
        }

        /// <summary>
        /// Shared by the multi-line boxes, this handler shows scroll bars only in the directions
        /// where the measured text overflows.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;

            System.Drawing.Size Dimension = TextRenderer.MeasureText(tb.Text, tb.Font);

            // The font size in points is added as a margin. For a 9-point font and text that
            // measures 48 pixels high, a client height under 57 gets a vertical bar.
            bool isVertExceeded = (tb.ClientSize.Height < Dimension.Height + Convert.ToInt32(tb.Font.Size));
            bool isHorzExceeded = (tb.ClientSize.Width < Dimension.Width);

            if ( isVertExceeded && isHorzExceeded)
                tb.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            else if (isVertExceeded)
                tb.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            else if (isHorzExceeded)
                tb.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            else
                tb.ScrollBars = System.Windows.Forms.ScrollBars.None;
        }
    }
}
