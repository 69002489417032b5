/*
 * Runs a borderless dialog that asks for the size of one hole shape and reports the entered values
 * through events. ShowThis stores the shape in ImgType, shows only the rows that shape needs and
 * opens the form modeless. On confirm, Button1_Click reads ImgType again and checks each needed
 * text box through DetectionData, which appends a Name:value, pair to OutMessage. It raises
 * OnButSure only when every check passes. Cancel raises OnBtnCancle with no checks, and neither
 * button hides the form, so callers use HiddenThis.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EditWidget
{
    public class InputMB : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ComboBox CombTiao;
        private System.Windows.Forms.Label LabLen;
        private System.Windows.Forms.TextBox TxtLen;
        private System.Windows.Forms.Label labWid;
        private System.Windows.Forms.Label LabTiao;
        private System.Windows.Forms.TextBox TxtWid;
        private System.Windows.Forms.TextBox TxtDep;
        private System.Windows.Forms.Label LabDep;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.ComponentModel.IContainer components = null;

        public InputMB()
        {
            this.InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
        }
        /// <summary>
        /// Rebuilt on every confirm click as comma-ended Name:value pairs, for example
        /// TxtLen:150,CombTiao:正方形, for a square hole; read it from an OnButSure handler.
        /// </summary>
        public string OutMessage { get; set; }
        /// <summary>
        /// Written by ShowThis and read by Button1_Click, so confirm validates the rows of the last
        /// shown shape.
        /// </summary>
        public CX_ImgType ImgType { get; set; }

        /// <summary>
        /// Each component must be 0 to 255 or Color.FromArgb throws; text boxes, buttons and the
        /// combo are not recoloured here.
        /// </summary>
        public void SetStyle_BackColor(int A, int R, int G, int B)
        {
            panel1.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
            groupBox1.BackColor= System.Drawing.Color.FromArgb(A, R, G, B);
            LabLen.BackColor= System.Drawing.Color.FromArgb(A, R, G, B);
            labWid.BackColor = System.Drawing.Color.FromArgb(A,  R, G, B);
            LabDep.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
            LabTiao.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);

        }
        /// <summary>
        /// Sets the text colour of the group box caption, the three text boxes and four labels; the
        /// buttons and the combo keep theirs.
        /// </summary>
        public void SetStyle_FontColor(int A, int R, int G, int B)
        {
            groupBox1.ForeColor = System.Drawing.Color.FromArgb(A,  R, G, B);
            TxtDep.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
            TxtLen.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
            TxtWid.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
            LabLen.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
            labWid.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
            LabDep.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
            LabTiao.ForeColor = System.Drawing.Color.FromArgb(A, R, G, B);
        }
        public void SetStyle_TextBoxColor(int A, int R, int G, int B)
        {
            TxtDep.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
            TxtLen.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
            TxtWid.BackColor = System.Drawing.Color.FromArgb(A, R, G, B);
        }
        /// <summary>
        /// The length row is shown and the combo, width and depth rows are hidden before each
        /// show, so each hole type shows only its own rows. The form is shown modeless.
        /// </summary>
        public void ShowThis(CX_ImgType imgType)
        {
            ImgType = imgType;
            LabLen.Visible = true;
            TxtLen.Visible = true;
            LabTiao.Visible = false;
            CombTiao.Visible = false;
            labWid.Visible = false;
            TxtWid.Visible = false;
            LabDep.Visible = false;
            TxtDep.Visible = false;
            // RoundHole, HalfRoundHole and any other shape keep only the length row from the reset
            // above.
            switch (ImgType)
            {
                case CX_ImgType.RoundHole:
                    break;
                case CX_ImgType.SquareHole:
                    LabTiao.Visible = true;
                    // On a DropDownList combo, setting Text selects the matching item, so confirm
                    // later reads 正方形 through SelectedItem unless the user picks another.
                    CombTiao.Text = "正方形";
                    CombTiao.Visible = true;
                    break;
                case CX_ImgType.HalfSquarHole:
                    LabTiao.Visible = true;
                    CombTiao.Text = "正方形";
                    CombTiao.Visible = true;
                    labWid.Visible = true;
                    TxtWid.Visible = true;
                    LabDep.Visible = true;
                    TxtDep.Visible = true;
                    break;
                case CX_ImgType.HalfRoundHole:
                    
                    break;
                default:
                    break;
            }
            this.Show();
        }
        /// <summary>
        /// Hides without disposing, so the same instance and its typed values can be shown again.
        /// </summary>
        public void HiddenThis()
        {
            this.Hide();
        }

        public delegate void ButSure(object sender, EventArgs e);
        public event ButSure OnButSure;
        /// <summary>
        /// 确定
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            // Cleared so each click starts fresh; a failed check returns early and leaves the
            // pairs appended before it.
            OutMessage = "";
            switch (ImgType)
            {
                case CX_ImgType.RoundHole:
                    if (!DetectionData(TxtLen, "请确保圆半径不为0", "请确保半径不为空"))
                    {
                        return;
                    }
                    break;
                case CX_ImgType.SquareHole:
                    if (!DetectionData(TxtLen, "请确保边长不为0", "请确保边长不为空"))
                    {
                        return;
                    }
                    else
                    {
                        // The combo pair is added only after the length check passes, so it always
                        // follows TxtLen in the string.
                        OutMessage = OutMessage + CombTiao.Name + ":" + CombTiao.SelectedItem + ",";
                    }


                    break;
                case CX_ImgType.HalfRoundHole:
                    if (!DetectionData(TxtLen, "请确保圆半径不为0", "请确保半径不为空"))
                    {
                        return;
                    }
                    break;
                case CX_ImgType.HalfSquarHole:
                    // Checks run length, depth, width and stop at the first failure; with the
                    // default texts a pass gives TxtLen:150,TxtDep:2,TxtWid:3,CombTiao:正方形,
                    if (!DetectionData(TxtLen, "请确保边长不为0", "请确保边长不为空"))
                    {
                        return;
                    }
                    if (!DetectionData(TxtDep, "请确保深度不为0", "请确保深度不为空"))
                    {
                        return;
                    }
                    if (!DetectionData(TxtWid, "请确保宽度不为0", "请确保宽度不为空"))
                    {
                        return;
                    }
                    else
                    {
                        OutMessage = OutMessage + CombTiao.Name + ":" + CombTiao.SelectedItem + ",";
                    }

                    break;
                // MainImg and BackImg pass with an empty OutMessage and still raise OnButSure.
                default:
                    break;
            }
            OnButSure?.Invoke(sender, e);
        }

        /// <summary>
        /// err1 is shown when the text does not parse as a float in the current culture or parses
        /// to 0. err2 is shown when the text is empty or whitespace, and only in that case is the
        /// box focused. On success the parsed value is appended to OutMessage.
        /// </summary>
        public bool DetectionData(TextBox textBox, string err1 = "为0", string err2 = "为空")
        {
            string text = textBox.Text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Text like 0.0 parses to zero and is rejected with err1 just like unparseable
                // text; the value is written back through float's ToString, so 150.50 becomes
                // 150.5.
                if (float.TryParse(text, out float result) && result != 0)
                {
                    OutMessage = OutMessage + textBox.Name + ":" + result + ",";
                }
                else
                {
                    MessageBox.Show(err1);
                    return false;
                }
            }
            else
            {
                textBox.Focus();
                MessageBox.Show(err2);
                return false;
            }
            return true;
        }

        public delegate void BtnCancle(object sender, EventArgs e);
        /// <summary>
        /// Raised on every cancel click without reading any box; the form stays open until
        /// HiddenThis.
        /// </summary>
        public event BtnCancle OnBtnCancle;
        /// <summary>
        /// 取消
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
        {
            OnBtnCancle?.Invoke(sender, e);
        }

        /// <summary>
        /// Lets through digits, backspace and '.', and blocks every other typed character.
        /// Several dots still get through and then fail parsing. Pasted text is not filtered here.
        /// </summary>
        private void Txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)Keys.Back || e.KeyChar == '.')
            {
                e.Handled = false;
            }
        }

        private void Label4_Click(object sender, EventArgs e)
        {

        }

        private void InputMB_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the container only on explicit disposal, then lets Form release the window and
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out panel1 holding the group box and both buttons, with all eight input rows inside
        /// the group box and hidden. The three text boxes start at 150, 3 and 2 and share
        /// Txt_KeyPress; the combo offers two items and allows no free text.
        /// </summary>
        private void InitializeComponent()
        {
            Font songTi = new Font("宋体", 10F);
            Color panelColor = Color.FromArgb(98, 102, 105);
            Color boxColor = Color.FromArgb(68, 72, 81);

            this.button1 = new Button();
            this.button2 = new Button();
            this.CombTiao = new ComboBox();
            this.LabLen = new Label();
            this.TxtLen = new TextBox();
            this.labWid = new Label();
            this.LabTiao = new Label();
            this.TxtWid = new TextBox();
            this.TxtDep = new TextBox();
            this.LabDep = new Label();
            this.panel1 = new Panel();
            this.groupBox1 = new GroupBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();

            // button1
            this.button1.ForeColor = Color.Black;
            this.button1.Location = new Point(52, 205);
            this.button1.Margin = new Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(100, 31);
            this.button1.TabIndex = 2;
            this.button1.Text = "确认";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.Button1_Click);

            // button2
            this.button2.ForeColor = Color.Black;
            this.button2.Location = new Point(210, 205);
            this.button2.Margin = new Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new Size(100, 31);
            this.button2.TabIndex = 3;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.Button2_Click);

            // CombTiao
            this.CombTiao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CombTiao.Font = songTi;
            this.CombTiao.FormattingEnabled = true;
            this.CombTiao.Items.AddRange(new object[] { "三角形", "正方形" });
            this.CombTiao.Location = new Point(156, 64);
            this.CombTiao.Margin = new Padding(4);
            this.CombTiao.Name = "CombTiao";
            this.CombTiao.Size = new Size(149, 25);
            this.CombTiao.TabIndex = 4;
            this.CombTiao.Visible = false;

            // LabLen
            this.LabLen.AutoSize = true;
            this.LabLen.BackColor = panelColor;
            this.LabLen.Font = songTi;
            this.LabLen.ForeColor = Color.White;
            this.LabLen.Location = new Point(30, 35);
            this.LabLen.Margin = new Padding(4, 0, 4, 0);
            this.LabLen.Name = "LabLen";
            this.LabLen.Size = new Size(102, 17);
            this.LabLen.TabIndex = 5;
            this.LabLen.Text = "请输入长度:";
            this.LabLen.Visible = false;

            // TxtLen
            this.TxtLen.BackColor = boxColor;
            this.TxtLen.BorderStyle = BorderStyle.FixedSingle;
            this.TxtLen.Font = songTi;
            this.TxtLen.ForeColor = Color.White;
            this.TxtLen.Location = new Point(156, 26);
            this.TxtLen.Margin = new Padding(4);
            this.TxtLen.Name = "TxtLen";
            this.TxtLen.Size = new Size(149, 27);
            this.TxtLen.TabIndex = 6;
            this.TxtLen.Text = "150";
            this.TxtLen.Visible = false;
            this.TxtLen.KeyPress += new KeyPressEventHandler(this.Txt_KeyPress);

            // labWid
            this.labWid.AutoSize = true;
            this.labWid.BackColor = panelColor;
            this.labWid.Font = songTi;
            this.labWid.ForeColor = Color.White;
            this.labWid.Location = new Point(28, 96);
            this.labWid.Margin = new Padding(4, 0, 4, 0);
            this.labWid.Name = "labWid";
            this.labWid.Size = new Size(102, 17);
            this.labWid.TabIndex = 8;
            this.labWid.Text = "请输入宽度:";
            this.labWid.Visible = false;

            // LabTiao
            this.LabTiao.AutoSize = true;
            this.LabTiao.BackColor = panelColor;
            this.LabTiao.Font = songTi;
            this.LabTiao.ForeColor = Color.White;
            this.LabTiao.Location = new Point(30, 69);
            this.LabTiao.Margin = new Padding(4, 0, 4, 0);
            this.LabTiao.Name = "LabTiao";
            this.LabTiao.Size = new Size(102, 17);
            this.LabTiao.TabIndex = 9;
            this.LabTiao.Text = "请选择条数:";
            this.LabTiao.Visible = false;
            this.LabTiao.Click += new EventHandler(this.Label4_Click);

            // TxtWid
            this.TxtWid.BackColor = boxColor;
            this.TxtWid.BorderStyle = BorderStyle.FixedSingle;
            this.TxtWid.Font = songTi;
            this.TxtWid.ForeColor = Color.White;
            this.TxtWid.Location = new Point(166, 90);
            this.TxtWid.Margin = new Padding(4);
            this.TxtWid.Name = "TxtWid";
            this.TxtWid.Size = new Size(149, 27);
            this.TxtWid.TabIndex = 11;
            this.TxtWid.Text = "3";
            this.TxtWid.Visible = false;
            this.TxtWid.KeyPress += new KeyPressEventHandler(this.Txt_KeyPress);

            // TxtDep
            this.TxtDep.BackColor = boxColor;
            this.TxtDep.BorderStyle = BorderStyle.FixedSingle;
            this.TxtDep.Font = songTi;
            this.TxtDep.ForeColor = Color.White;
            this.TxtDep.Location = new Point(141, 122);
            this.TxtDep.Margin = new Padding(4);
            this.TxtDep.Name = "TxtDep";
            this.TxtDep.Size = new Size(149, 27);
            this.TxtDep.TabIndex = 13;
            this.TxtDep.Text = "2";
            this.TxtDep.Visible = false;
            this.TxtDep.KeyPress += new KeyPressEventHandler(this.Txt_KeyPress);

            // LabDep
            this.LabDep.AutoSize = true;
            this.LabDep.BackColor = panelColor;
            this.LabDep.Font = songTi;
            this.LabDep.ForeColor = Color.White;
            this.LabDep.Location = new Point(28, 129);
            this.LabDep.Margin = new Padding(4, 0, 4, 0);
            this.LabDep.Name = "LabDep";
            this.LabDep.Size = new Size(102, 17);
            this.LabDep.TabIndex = 12;
            this.LabDep.Text = "请输入深度:";
            this.LabDep.Visible = false;

            // panel1
            this.panel1.BackColor = panelColor;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Font = songTi;
            this.panel1.Location = new Point(5, 5);
            this.panel1.Margin = new Padding(5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(360, 264);
            this.panel1.TabIndex = 14;

            // groupBox1
            this.groupBox1.Controls.Add(this.LabLen);
            this.groupBox1.Controls.Add(this.TxtLen);
            this.groupBox1.Controls.Add(this.CombTiao);
            this.groupBox1.Controls.Add(this.LabTiao);
            this.groupBox1.Controls.Add(this.TxtWid);
            this.groupBox1.Controls.Add(this.TxtDep);
            this.groupBox1.Controls.Add(this.LabDep);
            this.groupBox1.Controls.Add(this.labWid);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(9, 24);
            this.groupBox1.Margin = new Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(0);
            this.groupBox1.Size = new Size(346, 165);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "参数设置";

            // InputMB
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = boxColor;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(370, 274);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(4);
            this.Name = "InputMB";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "输入信息";
            this.Load += new EventHandler(this.InputMB_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

}
