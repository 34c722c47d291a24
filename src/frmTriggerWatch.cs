/*
 * A debug window showing one list-view row of flags per terminal, plus two append-only text logs.
 * FlagWatch reconciles the rows with m_data.Terminals by position: it trims extra rows, appends
 * new ones and rewrites only the cells that changed. Existing items are reused, so the user's
 * selection survives repeated calls. TriggerText appends raw text to the left log, and
 * TerminalStatusText appends timestamped entries to the right log. Clear empties only the two
 * logs.
 */
using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 通信トリガ監視画面（トリガと送信器の状態）
    /// ComMD がトリガ送信を TriggerText、端末状態を TerminalStatusText で渡し、
    /// 監視タイマ（DebugFlagCheck）が表示中だけ FlagWatch を呼ぶ。
    /// </summary>
    public class frmTriggerWatch : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvwFlag;
        private System.Windows.Forms.ColumnHeader colNo;
        private System.Windows.Forms.ColumnHeader colID;
        private System.Windows.Forms.ColumnHeader colSet;
        private System.Windows.Forms.ColumnHeader colSetTO;
        private System.Windows.Forms.ColumnHeader colLog;
        private System.Windows.Forms.ColumnHeader colLogTO;
        private System.Windows.Forms.ColumnHeader colTrigger;
        private System.Windows.Forms.ColumnHeader colEnd;
        private System.Windows.Forms.ColumnHeader colStep;
        private System.Windows.Forms.ColumnHeader colMonStart;
        private System.Windows.Forms.ColumnHeader colMon;
        private System.Windows.Forms.ColumnHeader colMonTO;
        private System.Windows.Forms.ColumnHeader colWarn;
        private System.Windows.Forms.ColumnHeader colAbn;
        private System.Windows.Forms.Label lblTrigger;
        private System.Windows.Forms.TextBox txtTrigger;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmTriggerWatch()
        {
            InitializeComponent();
        }

        #region 表示
        /// <summary>
        /// フラグの表示更新（監視タイマから頻繁に呼ばれるので、変わった所だけ書き換える）
        /// </summary>
        public void FlagWatch()
        {
            // Row i always mirrors terminals[i] with no key matching, so if the terminal order
            // changes, existing rows simply have their cells rewritten.
            ExTreeNode[] terminals = m_data.Terminals;
            // BeginUpdate suspends painting for the whole batch, and the finally block ensures
            // EndUpdate runs even if reading a terminal throws.
            lvwFlag.BeginUpdate();
            try
            {
                // Removes rows from the end until the counts match, e.g. 5 rows and 3 terminals
                // removes indexes 4 and 3.
                while (lvwFlag.Items.Count > terminals.Length)
                {
                    lvwFlag.Items.RemoveAt(lvwFlag.Items.Count - 1);
                }
                for (int i = 0; i < terminals.Length; i++)
                {
                    TransmitterData trn = terminals[i].Transmitter;
                    TotalFlag f = trn.TotalFlag;
                    // The order must match the 14 columns added to lvwFlag in InitializeComponent,
                    // from colNo through colAbn, so a new flag needs both a column and an entry at
                    // the same position. The ID is shown in hexadecimal, e.g. 255 appears as FF.
                    string[] texts = new string[]
                    {
                        trn.TerminalNo.ToString(),
                        trn.ID.ToString("X"),
                        Mark(f.IsSetCollect),
                        Mark(f.IsSetTimeout),
                        Mark(f.IsLogCollect),
                        Mark(f.IsLogTimeout),
                        Mark(f.IsLogTrigger),
                        Mark(f.IsLogEnd),
                        f.LogStep.ToString(),
                        Mark(f.IsMonitorrStart),
                        Mark(f.IsMonitor),
                        Mark(f.IsMonitorTimeout),
                        Mark(f.IsWarningUpdate),
                        Mark(f.IsUnusualEquipment)
                    };
                    // Rows are appended in index order, so a missing row is always the next one,
                    // and it gets all cells at once from texts.
                    if (i >= lvwFlag.Items.Count)
                    {
                        lvwFlag.Items.Add(new ListViewItem(texts));
                        continue;
                    }
                    ListViewItem item = lvwFlag.Items[i];
                    for (int j = 0; j < texts.Length; j++)
                    {
                        // Only changed cells are written. SubItems[j] exists for every j because
                        // each row was created from a 14-element array.
                        if (item.SubItems[j].Text != texts[j])
                        {
                            item.SubItems[j].Text = texts[j];
                        }
                    }
                }
            }
            finally
            {
                lvwFlag.EndUpdate();
            }
        }

        private static string Mark(bool flag)
        {
            // False gives an empty cell, so only set flags show a mark.
            return flag ? "●" : string.Empty;
        }

        /// <summary>
        /// トリガの記録を追加
        /// </summary>
        public void TriggerText(string text)
        {
            // Text is appended as given with no line break added, so callers supply their own.
            txtTrigger.AppendText(text);
        }

        /// <summary>
        /// 送信器の状態を表示
        /// </summary>
        public void TerminalStatusText(string text)
        {
            // Each entry is a local-time stamp in yyyy/MM/dd HH:mm:ss format, then CRLF, then the
            // text; the text needs its own trailing break to keep entries apart.
            txtStatus.AppendText(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n" + text);
        }
        #endregion

        #region ボタン
        /// <summary>
        /// クリアボタン
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtTrigger.Clear();
            // The flag list is left alone because the next FlagWatch rewrites it from live data.
            txtStatus.Clear();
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
            this.lvwFlag = new System.Windows.Forms.ListView();
            this.colNo = new System.Windows.Forms.ColumnHeader();
            this.colID = new System.Windows.Forms.ColumnHeader();
            this.colSet = new System.Windows.Forms.ColumnHeader();
            this.colSetTO = new System.Windows.Forms.ColumnHeader();
            this.colLog = new System.Windows.Forms.ColumnHeader();
            this.colLogTO = new System.Windows.Forms.ColumnHeader();
            this.colTrigger = new System.Windows.Forms.ColumnHeader();
            this.colEnd = new System.Windows.Forms.ColumnHeader();
            this.colStep = new System.Windows.Forms.ColumnHeader();
            this.colMonStart = new System.Windows.Forms.ColumnHeader();
            this.colMon = new System.Windows.Forms.ColumnHeader();
            this.colMonTO = new System.Windows.Forms.ColumnHeader();
            this.colWarn = new System.Windows.Forms.ColumnHeader();
            this.colAbn = new System.Windows.Forms.ColumnHeader();
            this.lblTrigger = new System.Windows.Forms.Label();
            this.txtTrigger = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvwFlag
            // 
            this.lvwFlag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwFlag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNo,
            this.colID,
            this.colSet,
            this.colSetTO,
            this.colLog,
            this.colLogTO,
            this.colTrigger,
            this.colEnd,
            this.colStep,
            this.colMonStart,
            this.colMon,
            this.colMonTO,
            this.colWarn,
            this.colAbn});
            this.lvwFlag.FullRowSelect = true;
            this.lvwFlag.GridLines = true;
            this.lvwFlag.Location = new System.Drawing.Point(12, 12);
            this.lvwFlag.Name = "lvwFlag";
            this.lvwFlag.Size = new System.Drawing.Size(876, 200);
            this.lvwFlag.TabIndex = 0;
            this.lvwFlag.UseCompatibleStateImageBehavior = false;
            this.lvwFlag.View = System.Windows.Forms.View.Details;
            // 
            // colNo
            // 
            this.colNo.Text = "端末";
            this.colNo.Width = 40;
            // 
            // colID
            // 
            this.colID.Text = "送信器ID";
            this.colID.Width = 70;
            // 
            // colSet
            // 
            this.colSet.Text = "設定通信";
            this.colSet.Width = 60;
            // 
            // colSetTO
            // 
            this.colSetTO.Text = "設定TO";
            this.colSetTO.Width = 50;
            // 
            // colLog
            // 
            this.colLog.Text = "収録収集";
            this.colLog.Width = 60;
            // 
            // colLogTO
            // 
            this.colLogTO.Text = "収録TO";
            this.colLogTO.Width = 50;
            // 
            // colTrigger
            // 
            this.colTrigger.Text = "トリガ送信";
            this.colTrigger.Width = 65;
            // 
            // colEnd
            // 
            this.colEnd.Text = "収集完了";
            this.colEnd.Width = 60;
            // 
            // colStep
            // 
            this.colStep.Text = "手順";
            this.colStep.Width = 40;
            // 
            // colMonStart
            // 
            this.colMonStart.Text = "新モニタ";
            this.colMonStart.Width = 60;
            // 
            // colMon
            // 
            this.colMon.Text = "モニタ中";
            this.colMon.Width = 60;
            // 
            // colMonTO
            // 
            this.colMonTO.Text = "モニタTO";
            this.colMonTO.Width = 60;
            // 
            // colWarn
            // 
            this.colWarn.Text = "警報更新";
            this.colWarn.Width = 60;
            // 
            // colAbn
            // 
            this.colAbn.Text = "機器異常";
            this.colAbn.Width = 60;
            // 
            // lblTrigger
            // 
            this.lblTrigger.AutoSize = true;
            this.lblTrigger.Location = new System.Drawing.Point(12, 220);
            this.lblTrigger.Name = "lblTrigger";
            this.lblTrigger.Size = new System.Drawing.Size(77, 12);
            this.lblTrigger.TabIndex = 1;
            this.lblTrigger.Text = "トリガ送信";
            // 
            // txtTrigger
            // 
            this.txtTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.txtTrigger.BackColor = System.Drawing.Color.White;
            this.txtTrigger.Location = new System.Drawing.Point(12, 236);
            this.txtTrigger.MaxLength = 0;
            this.txtTrigger.Multiline = true;
            this.txtTrigger.Name = "txtTrigger";
            this.txtTrigger.ReadOnly = true;
            this.txtTrigger.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTrigger.Size = new System.Drawing.Size(432, 250);
            this.txtTrigger.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(456, 220);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(53, 12);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.Text = "端末状態";
            // 
            // txtStatus
            // 
            this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStatus.BackColor = System.Drawing.Color.White;
            this.txtStatus.Location = new System.Drawing.Point(456, 236);
            this.txtStatus.MaxLength = 0;
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtStatus.Size = new System.Drawing.Size(432, 250);
            this.txtStatus.TabIndex = 4;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClear.Location = new System.Drawing.Point(12, 496);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(111, 36);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "クリア";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(777, 496);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmTriggerWatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 544);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtTrigger);
            this.Controls.Add(this.lblTrigger);
            this.Controls.Add(this.lvwFlag);
            this.Name = "frmTriggerWatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通信トリガ監視";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
