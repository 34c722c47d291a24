/*
 * Shows a version dialog. On load it puts the executing assembly's version in one label and a text
 * built from the inherited m_com in another, and OK (also the Accept and Cancel button) closes it.
 * ReceiverVersionText reads only DetailedVersion and Version from the ComMD it gets. The dialog
 * therefore shows the values held when it was opened and does not refresh.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// バージョン情報画面（アプリケーションと受信器のバージョン）
    /// </summary>
    /// <remarks>
    /// アプリケーションはプログラムのバージョン、受信器は接続時に読んだファームウェアの版数
    /// （ComMD.DetailedVersion、上位バイト.下位バイトを16進で表示）とコマンド体系（ComMD.Version）。
    /// 受信器と通信していない時は「未接続」。
    /// </remarks>
    public class frmVersion : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private Label lblName;
        private Label lblVersion;
        private Label lblReceiver;
        private Label lblReceiverVersion;
        private Button btnOk;
        #endregion

        public frmVersion()
        {
            InitializeComponent();
        }

        #region イベント
        private void frmVersion_Load(object sender, EventArgs e)
        {
            //実行中のプログラムのバージョン
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            lblVersion.Text = "Version " + version.ToString();
            // A null m_com does not throw here, because ReceiverVersionText turns it into the 未接続
            // text.
            lblReceiverVersion.Text = ReceiverVersionText(m_com);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Private メソッド
        /// <summary>
        /// 受信器のバージョン表記（例: 534 = 0x0216 → "Ver.2.16 (コマンド体系2)"）
        /// </summary>
        private static string ReceiverVersionText(ComMD com)
        {
            // A DetailedVersion of zero or below gets the same text as a null object.
            if (com == null || com.DetailedVersion <= 0)
            {
                return "未接続";
            }
            int ver = com.DetailedVersion;
            // The bits above the low byte give the major part in hex with no padding, and the low
            // byte always gives two hex digits. For example 0x0205 (517): 517>>8 = 2, 517&0xFF =
            // 5, so the result is "Ver.2.05" followed by Version in parentheses.
            return "Ver." + (ver >> 8).ToString("X") + "." + (ver & 0xFF).ToString("X2") + " (コマンド体系" + com.Version.ToString() + ")";
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblReceiver = new System.Windows.Forms.Label();
            this.lblReceiverVersion = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblName.Location = new System.Drawing.Point(20, 20);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(360, 24);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "ワイヤレスウォッチャ アプリケーションソフト";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblVersion
            // 
            this.lblVersion.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblVersion.Location = new System.Drawing.Point(20, 54);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(360, 20);
            this.lblVersion.TabIndex = 1;
            this.lblVersion.Text = "Version";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblReceiver
            // 
            this.lblReceiver.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblReceiver.Location = new System.Drawing.Point(20, 94);
            this.lblReceiver.Name = "lblReceiver";
            this.lblReceiver.Size = new System.Drawing.Size(140, 20);
            this.lblReceiver.TabIndex = 2;
            this.lblReceiver.Text = "受信器バージョン";
            this.lblReceiver.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblReceiverVersion
            // 
            this.lblReceiverVersion.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblReceiverVersion.Location = new System.Drawing.Point(166, 94);
            this.lblReceiverVersion.Name = "lblReceiverVersion";
            this.lblReceiverVersion.Size = new System.Drawing.Size(214, 20);
            this.lblReceiverVersion.TabIndex = 3;
            this.lblReceiverVersion.Text = "未接続";
            this.lblReceiverVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.Location = new System.Drawing.Point(150, 132);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 32);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmVersion
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(400, 180);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblReceiverVersion);
            this.Controls.Add(this.lblReceiver);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVersion";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.Load += new System.EventHandler(this.frmVersion_Load);
            this.ResumeLayout(false);

        }
    }
}
