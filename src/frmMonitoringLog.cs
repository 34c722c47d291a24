/*
 * Shows a growing log of monitoring readings in a list view: each UpdateMonitor call appends one
 * row of nine cells that matches the nine columns and scrolls to it, and rows stay until the Clear
 * button empties the list. Channel values are formatted through the menu form's ParametersChange
 * when a menu form is set, otherwise as the raw value plus unit.
 */
using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 受信器モニタリングログ画面
    /// frmMenu.UpdateMonitoringLog が読み込んだモニタリングデータを1件ずつ UpdateMonitor で渡す。
    /// </summary>
    public class frmMonitoringLog : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvwLog;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.ColumnHeader colNo;
        private System.Windows.Forms.ColumnHeader colID;
        private System.Windows.Forms.ColumnHeader colChNum;
        private System.Windows.Forms.ColumnHeader colStart;
        private System.Windows.Forms.ColumnHeader colEnd;
        private System.Windows.Forms.ColumnHeader colCH1;
        private System.Windows.Forms.ColumnHeader colCH2;
        private System.Windows.Forms.ColumnHeader colTimeOut;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmMonitoringLog()
        {
            InitializeComponent();
        }

        #region モニタリングログ
        /// <summary>
        /// モニタリングデータの追加
        /// </summary>
        /// <param name="monitor">読み込んだモニタリングデータ</param>
        /// <param name="index">送信器の位置（0から、端末番号は+1）</param>
        /// <param name="istimeout">モニタリングデータ読取りタイムアウト</param>
        public void UpdateMonitor(BufferData.MonitorData monitor, int index, bool istimeout)
        {
            // The first cell is the local time the row was added, not a time taken from the
            // monitoring data.
            ListViewItem item = new ListViewItem(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            // index is zero-based, so index 0 is shown as terminal 1.
            item.SubItems.Add((index + 1).ToString());
            // The ID is shown in hexadecimal, e.g. 255 becomes FF.
            item.SubItems.Add(monitor.ID.ToString("X"));
            item.SubItems.Add(monitor.ChNum.ToString());
            // Start and latest dates are shown only when at least one channel is reported;
            // otherwise blank cells keep the later cells under their own columns.
            if (monitor.ChNum > 0)
            {
                item.SubItems.Add(monitor.StartDate.ToString("yyyy/MM/dd HH:mm:ss"));
                item.SubItems.Add(monitor.EndDate.ToString("yyyy/MM/dd HH:mm:ss"));
            }
            else
            {
                item.SubItems.Add(string.Empty);
                item.SubItems.Add(string.Empty);
            }
            CHData[] chs = monitor.GetChs();
            // Exactly two channel cells are always written to fill CH1 and CH2; a channel missing
            // from the array or not enabled shows a dash, and channels past the second are not
            // shown.
            for (int i = 0; i < 2; i++)
            {
                if (i < chs.Length && chs[i].Enabled)
                {
                    item.SubItems.Add(ValueText(chs[i]));
                }
                else
                {
                    item.SubItems.Add("-");
                }
            }
            item.SubItems.Add(istimeout ? "タイムアウト" : string.Empty);
            lvwLog.Items.Add(item);
            item.EnsureVisible();
        }

        /// <summary>
        /// 測定値の表示文字（異常値の記号はメニュー画面と同じ変換）
        /// </summary>
        private string ValueText(CHData ch)
        {
            // Without a menu form the fallback ignores the channel's Decimal setting and gives
            // plain NearValue followed by Unit.
            if (p_MenuForm != null)
            {
                return p_MenuForm.ParametersChange(ch.NearValue, ch.Decimal, ch.Unit);
            }
            return ch.NearValue.ToString() + ch.Unit;
        }
        #endregion

        #region ボタン
        /// <summary>
        /// クリアボタン
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            lvwLog.Items.Clear();
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.lvwLog = new System.Windows.Forms.ListView();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.colNo = new System.Windows.Forms.ColumnHeader();
            this.colID = new System.Windows.Forms.ColumnHeader();
            this.colChNum = new System.Windows.Forms.ColumnHeader();
            this.colStart = new System.Windows.Forms.ColumnHeader();
            this.colEnd = new System.Windows.Forms.ColumnHeader();
            this.colCH1 = new System.Windows.Forms.ColumnHeader();
            this.colCH2 = new System.Windows.Forms.ColumnHeader();
            this.colTimeOut = new System.Windows.Forms.ColumnHeader();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvwLog
            // 
            this.lvwLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTime,
            this.colNo,
            this.colID,
            this.colChNum,
            this.colStart,
            this.colEnd,
            this.colCH1,
            this.colCH2,
            this.colTimeOut});
            this.lvwLog.FullRowSelect = true;
            this.lvwLog.GridLines = true;
            this.lvwLog.Location = new System.Drawing.Point(12, 12);
            this.lvwLog.Name = "lvwLog";
            this.lvwLog.Size = new System.Drawing.Size(876, 430);
            this.lvwLog.TabIndex = 0;
            this.lvwLog.UseCompatibleStateImageBehavior = false;
            this.lvwLog.View = System.Windows.Forms.View.Details;
            // 
            // colTime
            // 
            this.colTime.Text = "取得時刻";
            this.colTime.Width = 130;
            // 
            // colNo
            // 
            this.colNo.Text = "端末番号";
            this.colNo.Width = 60;
            // 
            // colID
            // 
            this.colID.Text = "送信器ID";
            this.colID.Width = 80;
            // 
            // colChNum
            // 
            this.colChNum.Text = "CH数";
            this.colChNum.Width = 45;
            // 
            // colStart
            // 
            this.colStart.Text = "開始日時";
            this.colStart.Width = 130;
            // 
            // colEnd
            // 
            this.colEnd.Text = "最新日時";
            this.colEnd.Width = 130;
            // 
            // colCH1
            // 
            this.colCH1.Text = "CH1";
            this.colCH1.Width = 90;
            // 
            // colCH2
            // 
            this.colCH2.Text = "CH2";
            this.colCH2.Width = 90;
            // 
            // colTimeOut
            // 
            this.colTimeOut.Text = "タイムアウト";
            this.colTimeOut.Width = 90;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClear.Location = new System.Drawing.Point(12, 452);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(111, 36);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "クリア";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(777, 452);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmMonitoringLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lvwLog);
            this.Name = "frmMonitoringLog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "受信器モニタリングログ";
            this.ResumeLayout(false);

        }
    }
}
