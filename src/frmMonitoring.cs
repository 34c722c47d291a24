/*
 * Lets the user pick one transmitter and run one of four single radio operations on it, each
 * through ComProcess. ComProcess shows a status line, holds the menu form's threading monitor
 * around the call so it cannot overlap the watch processing, and passes a false result to the menu
 * form's communication-error routine. The combo box is filled in the same order as
 * m_data.Terminals, which is how SelectTerminal maps a selection back to a tree node. Trigger
 * buttons only send a request; the matching read buttons fetch the data and render it as text.
 */
using System;
using System.Text;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// モニタリングデータ取得画面
    /// 選んだ送信器へモニタリング・直近データの読み込みトリガを送り、受信器からデータを読み込んで表示する。
    /// 読み込んだモニタリングデータは受信器モニタリングログ（frmMenu.UpdateMonitoringLog）にも渡す。
    /// </summary>
    public class frmMonitoring : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTerminal;
        private System.Windows.Forms.ComboBox cmbTerminal;
        private System.Windows.Forms.Button btnMonitorTrigger;
        private System.Windows.Forms.Button btnMonitorRead;
        private System.Windows.Forms.Button btnLatestTrigger;
        private System.Windows.Forms.Button btnLatestRead;
        private System.Windows.Forms.TextBox txtData;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmMonitoring()
        {
            InitializeComponent();
        }

        private void frmMonitoring_Load(object sender, EventArgs e)
        {
            //★送信器の一覧
            cmbTerminal.Items.Clear();
            // Item i of the combo box describes m_data.Terminals[i]; SelectTerminal relies on this
            // order.
            for (int i = 0; i < m_data.Terminals.Length; i++)
            {
                TransmitterData trn = m_data.Terminals[i].Transmitter;
                // The ID is shown in hexadecimal, so an ID of 255 appears as "FF".
                cmbTerminal.Items.Add("端末" + trn.TerminalNo.ToString() + "  ID:" + trn.ID.ToString("X") + "  " + trn.Name);
            }
            // With no transmitters, all four operation buttons stay disabled, so SelectTerminal is
            // never reached with SelectedIndex −1 from a button.
            bool isterminal = cmbTerminal.Items.Count > 0;
            if (isterminal)
            {
                cmbTerminal.SelectedIndex = 0;
            }
            btnMonitorTrigger.Enabled = isterminal;
            btnMonitorRead.Enabled = isterminal;
            btnLatestTrigger.Enabled = isterminal;
            btnLatestRead.Enabled = isterminal;
        }

        #region ボタン
        /// <summary>
        /// モニタリングデータ読み込みトリガ
        /// </summary>
        private void btnMonitorTrigger_Click(object sender, EventArgs e)
        {
            ExTreeNode terminal = SelectTerminal();
            ComProcess("モニタリングトリガ送信", delegate { return m_com.MonitoringDataTrigger(terminal.Transmitter.ID); });
        }

        /// <summary>
        /// モニタリングデータ読み込み（受信器モニタリングログへも渡す）
        /// </summary>
        private void btnMonitorRead_Click(object sender, EventArgs e)
        {
            ExTreeNode terminal = SelectTerminal();
            // This index equals the terminal's position in m_data.Terminals and is passed to the
            // monitoring log to say which row to update.
            int index = cmbTerminal.SelectedIndex;
            bool result = ComProcess("モニタリングデータ読込", delegate { return p_MenuForm.ComMonitorData(terminal.Transmitter.TerminalNo, terminal); });
            // On failure, the text box and the monitoring log are left as they were.
            if (!result)
            {
                return;
            }
            txtData.Text = MonitorText(terminal.Monitor);
            p_MenuForm.UpdateMonitoringLog(terminal.Monitor, index, terminal.Transmitter.TotalFlag.IsMonitorTimeout);
        }

        /// <summary>
        /// 直近データ読み込みトリガ
        /// </summary>
        private void btnLatestTrigger_Click(object sender, EventArgs e)
        {
            ExTreeNode terminal = SelectTerminal();
            ComProcess("直近データトリガ送信", delegate { return m_com.LatestDataTriggerWrite(terminal.Transmitter.ID); });
        }

        /// <summary>
        /// 直近データ読み込み（送信器の設定を書き換えないよう、別の入れ物に読む）
        /// </summary>
        private void btnLatestRead_Click(object sender, EventArgs e)
        {
            ExTreeNode terminal = SelectTerminal();
            // Only the ID is copied into this fresh object, so the read fills it without
            // overwriting the channel settings held in terminal.Transmitter.
            TransmitterData latest = new TransmitterData();
            latest.ID = terminal.Transmitter.ID;
            bool result = ComProcess("直近データ読込", delegate { return m_com.LatestDataRead(terminal.Transmitter.TerminalNo, latest, terminal.Near); });
            if (!result)
            {
                return;
            }
            txtData.Text = LatestText(terminal.Transmitter, latest);
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 通信
        /// <summary>
        /// Returns true when the communication succeeded; ComProcess uses that value to choose
        /// between the completed and error states.
        /// </summary>
        private delegate bool ComFunc();

        /// <summary>
        /// 選択中の送信器
        /// </summary>
        private ExTreeNode SelectTerminal()
        {
            // Throws if nothing is selected (index −1); the Load handler selects item 0 whenever
            // there is at least one terminal.
            return m_data.Terminals[cmbTerminal.SelectedIndex];
        }

        /// <summary>
        /// 通信処理（監視と重ならないよう排他制御、失敗はメニュー画面の通信エラー処理）
        /// </summary>
        private bool ComProcess(string title, ComFunc func)
        {
            bool result = false;
            lblStatus.Text = title + "中";
            // Repaints the label now, because the call below blocks the UI thread and the text
            // would otherwise not appear until it finishes.
            lblStatus.Refresh();
            // Enter is outside the try, so Exit in finally runs only once the monitor is held, and
            // it runs even if func throws.
            p_MenuForm.ThreadingMonitorEnter();
            try
            {
                result = func();
                // Only a false return goes to WatchComError; an exception is just logged, result
                // stays false, and the label shows a communication error.
                if (!result)
                {
                    p_MenuForm.WatchComError();
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
            }
            finally
            {
                p_MenuForm.ThreadingMonitorExit();
            }
            lblStatus.Text = title + (result ? "：完了" : "：通信エラー");
            return result;
        }
        #endregion

        #region 表示
        /// <summary>
        /// モニタリングデータの表示文字
        /// </summary>
        private string MonitorText(BufferData.MonitorData monitor)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[モニタリングデータ]\r\n");
            sb.Append("ID:" + monitor.ID.ToString("X") + "\r\n");
            sb.Append("バージョン:" + monitor.Version.ToString() + "\r\n");
            sb.Append("CH数:" + monitor.ChNum.ToString() + "\r\n");
            sb.Append("収録間隔:" + monitor.Sampling.Text + "\r\n");
            sb.Append("開始日時:" + monitor.StartDate.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n");
            sb.Append("最新日時:" + monitor.EndDate.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n");
            CHData[] chs = monitor.GetChs();
            for (int i = 0; i < chs.Length; i++)
            {
                if (!chs[i].Enabled)
                {
                    continue;
                }
                sb.Append("\r\nCH" + (i + 1).ToString() + "  単位:" + chs[i].Unit + "  小数点:" + chs[i].Decimal.ToString() + "\r\n");
                sb.Append("直近値:" + p_MenuForm.ParametersChange(chs[i].NearValue, chs[i].Decimal, chs[i].Unit) + "\r\n");
                sb.Append("積算値:" + chs[i].AdditionValue.ToString() + "\r\n");
                for (int j = 0; j < chs[i].Data.Count; j++)
                {
                    // If RecordDate has fewer entries than the channel has samples, the extra rows
                    // show an empty date instead of throwing.
                    string date = j < monitor.RecordDate.Length ? monitor.RecordDate[j].ToString("yyyy/MM/dd HH:mm:ss") : string.Empty;
                    // The sample number is padded to two characters, so sample 1 prints as " 1"
                    // and sample 10 prints as "10".
                    sb.Append((j + 1).ToString().PadLeft(2) + "：「" + date + "」, 「" + p_MenuForm.ParametersChange(Convert.ToSingle(chs[i].Data[j]), chs[i].Decimal, chs[i].Unit) + "」\r\n");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 直近データの表示文字
        /// </summary>
        private string LatestText(TransmitterData transmitter, TransmitterData latest)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[直近データ]\r\n");
            sb.Append("ID:" + transmitter.ID.ToString("X") + "  " + transmitter.Name + "\r\n");
            CHData[] chs = latest.GetChs();
            for (int i = 0; i < chs.Length; i++)
            {
                if (!chs[i].Enabled)
                {
                    continue;
                }
                sb.Append("\r\nCH" + (i + 1).ToString() + "  単位:" + chs[i].Unit + "  小数点:" + chs[i].Decimal.ToString() + "\r\n");
                sb.Append("直近値:" + p_MenuForm.ParametersChange(chs[i].NearValue, chs[i].Decimal, chs[i].Unit) + "\r\n");
                sb.Append("積算値:" + chs[i].AdditionValue.ToString() + "\r\n");
                for (int j = 0; j < chs[i].Data.Count; j++)
                {
                    // Unlike monitoring data, latest data has no record dates, so each row shows
                    // only the sample number and the value.
                    sb.Append((j + 1).ToString().PadLeft(2) + "：「" + p_MenuForm.ParametersChange(Convert.ToSingle(chs[i].Data[j]), chs[i].Decimal, chs[i].Unit) + "」\r\n");
                }
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// components is never assigned in InitializeComponent, so the null check skips it and only
        /// the base class disposes the controls.
        /// </summary>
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
            this.lblTerminal = new System.Windows.Forms.Label();
            this.cmbTerminal = new System.Windows.Forms.ComboBox();
            this.btnMonitorTrigger = new System.Windows.Forms.Button();
            this.btnMonitorRead = new System.Windows.Forms.Button();
            this.btnLatestTrigger = new System.Windows.Forms.Button();
            this.btnLatestRead = new System.Windows.Forms.Button();
            this.txtData = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTerminal
            // 
            this.lblTerminal.AutoSize = true;
            this.lblTerminal.Location = new System.Drawing.Point(12, 16);
            this.lblTerminal.Name = "lblTerminal";
            this.lblTerminal.Size = new System.Drawing.Size(41, 12);
            this.lblTerminal.TabIndex = 0;
            this.lblTerminal.Text = "送信器";
            // 
            // cmbTerminal
            // 
            this.cmbTerminal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTerminal.Location = new System.Drawing.Point(70, 12);
            this.cmbTerminal.Name = "cmbTerminal";
            this.cmbTerminal.Size = new System.Drawing.Size(300, 20);
            this.cmbTerminal.TabIndex = 1;
            // 
            // btnMonitorTrigger
            // 
            this.btnMonitorTrigger.Location = new System.Drawing.Point(12, 44);
            this.btnMonitorTrigger.Name = "btnMonitorTrigger";
            this.btnMonitorTrigger.Size = new System.Drawing.Size(140, 30);
            this.btnMonitorTrigger.TabIndex = 2;
            this.btnMonitorTrigger.Text = "モニタリングトリガ";
            this.btnMonitorTrigger.UseVisualStyleBackColor = true;
            this.btnMonitorTrigger.Click += new System.EventHandler(this.btnMonitorTrigger_Click);
            // 
            // btnMonitorRead
            // 
            this.btnMonitorRead.Location = new System.Drawing.Point(158, 44);
            this.btnMonitorRead.Name = "btnMonitorRead";
            this.btnMonitorRead.Size = new System.Drawing.Size(140, 30);
            this.btnMonitorRead.TabIndex = 3;
            this.btnMonitorRead.Text = "モニタリングデータ読込";
            this.btnMonitorRead.UseVisualStyleBackColor = true;
            this.btnMonitorRead.Click += new System.EventHandler(this.btnMonitorRead_Click);
            // 
            // btnLatestTrigger
            // 
            this.btnLatestTrigger.Location = new System.Drawing.Point(304, 44);
            this.btnLatestTrigger.Name = "btnLatestTrigger";
            this.btnLatestTrigger.Size = new System.Drawing.Size(140, 30);
            this.btnLatestTrigger.TabIndex = 4;
            this.btnLatestTrigger.Text = "直近データトリガ";
            this.btnLatestTrigger.UseVisualStyleBackColor = true;
            this.btnLatestTrigger.Click += new System.EventHandler(this.btnLatestTrigger_Click);
            // 
            // btnLatestRead
            // 
            this.btnLatestRead.Location = new System.Drawing.Point(450, 44);
            this.btnLatestRead.Name = "btnLatestRead";
            this.btnLatestRead.Size = new System.Drawing.Size(140, 30);
            this.btnLatestRead.TabIndex = 5;
            this.btnLatestRead.Text = "直近データ読込";
            this.btnLatestRead.UseVisualStyleBackColor = true;
            this.btnLatestRead.Click += new System.EventHandler(this.btnLatestRead_Click);
            // 
            // txtData
            // 
            this.txtData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtData.BackColor = System.Drawing.Color.White;
            this.txtData.Location = new System.Drawing.Point(12, 104);
            this.txtData.Multiline = true;
            this.txtData.Name = "txtData";
            this.txtData.ReadOnly = true;
            this.txtData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtData.Size = new System.Drawing.Size(578, 292);
            this.txtData.TabIndex = 7;
            // 
            // lblStatus
            // 
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Location = new System.Drawing.Point(12, 80);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(578, 18);
            this.lblStatus.TabIndex = 6;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(479, 404);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmMonitoring
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 450);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtData);
            this.Controls.Add(this.btnLatestRead);
            this.Controls.Add(this.btnLatestTrigger);
            this.Controls.Add(this.btnMonitorRead);
            this.Controls.Add(this.btnMonitorTrigger);
            this.Controls.Add(this.cmbTerminal);
            this.Controls.Add(this.lblTerminal);
            this.Name = "frmMonitoring";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "モニタリングデータ取得";
            this.Load += new System.EventHandler(this.frmMonitoring_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
