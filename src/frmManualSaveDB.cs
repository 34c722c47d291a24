/*
 * Saves the held log data of transmitters picked in a checked list to the database. Load lists
 * every entry of m_data.Terminals in order and pre-checks those that hold data. The save click
 * maps checked indices back into that same array, so the list order must match it. The chosen
 * nodes and m_data.PC go into one DataBaseData that both database calls share, and the status
 * label reports its error text or any exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 収録データのデータベース手動保存画面
    /// 送信器ごとに保持している収録データ（収集バッファ）を、収録データ収集の終わりと同じ処理
    /// （DataBaseOperations.SaveLogData・UpdateTransmitterNumUnit）で SQL Server に保存する。
    /// </summary>
    public class frmManualSaveDB : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTerminal;
        private System.Windows.Forms.CheckedListBox clbTerminal;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmManualSaveDB()
        {
            InitializeComponent();
        }

        private void frmManualSaveDB_Load(object sender, EventArgs e)
        {
            //★送信器と保持している収録データ数
            clbTerminal.Items.Clear();
            // Item i stands for Terminals[i]; btnSave_Click depends on this.
            ExTreeNode[] terminals = m_data.Terminals;
            for (int i = 0; i < terminals.Length; i++)
            {
                // Example item: "ID:1A2B  name  データ数:120", checked because the count is above 0.
                clbTerminal.Items.Add("ID:" + terminals[i].Transmitter.ID.ToString("X") + "  " + terminals[i].Transmitter.Name + "  データ数:" + terminals[i].LogData.DataNum.ToString(), terminals[i].LogData.DataNum > 0);
            }
            // With no transmitters, the save button stays off.
            btnSave.Enabled = terminals.Length > 0;
        }

        #region ボタン
        /// <summary>
        /// 保存ボタン（選んだ送信器の収録データを保存）
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            List<ExTreeNode> list = new List<ExTreeNode>();
            foreach (int index in clbTerminal.CheckedIndices)
            {
                list.Add(m_data.Terminals[index]);
            }
            if (list.Count == 0)
            {
                lblStatus.Text = "保存する送信器を選択して下さい";
                return;
            }

            lblStatus.Text = "保存中";
            // Repaints now, because the save below blocks the UI thread.
            lblStatus.Refresh();
            this.Cursor = Cursors.WaitCursor;
            try
            {
                using (DataBaseData mdbdata = new DataBaseData())
                {
                    mdbdata.p_Terminals = list.ToArray();
                    mdbdata.p_pc = m_data.PC;
                    p_MenuForm.p_MDBopr.SaveLogData(mdbdata);
                    // Runs even if SaveLogData recorded an error; the message is checked only
                    // after both calls.
                    p_MenuForm.p_MDBopr.UpdateTransmitterNumUnit(mdbdata);
                    // Any non-empty message counts as a failure and is shown after the prefix.
                    if (mdbdata.p_strErrMsg == string.Empty)
                    {
                        lblStatus.Text = "保存しました（送信器" + list.Count.ToString() + "台）";
                    }
                    else
                    {
                        lblStatus.Text = "保存に失敗しました：" + mdbdata.p_strErrMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
                lblStatus.Text = "保存に失敗しました：" + ex.Message;
            }
            finally
            {
                // Restored in finally, so an exception does not leave the wait cursor showing.
                this.Cursor = Cursors.Default;
            }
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
            this.lblTerminal = new System.Windows.Forms.Label();
            this.clbTerminal = new System.Windows.Forms.CheckedListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTerminal
            // 
            this.lblTerminal.AutoSize = true;
            this.lblTerminal.Location = new System.Drawing.Point(12, 9);
            this.lblTerminal.Name = "lblTerminal";
            this.lblTerminal.Size = new System.Drawing.Size(137, 12);
            this.lblTerminal.TabIndex = 0;
            this.lblTerminal.Text = "保存する送信器の収録データ";
            // 
            // clbTerminal
            // 
            this.clbTerminal.CheckOnClick = true;
            this.clbTerminal.Location = new System.Drawing.Point(12, 26);
            this.clbTerminal.Name = "clbTerminal";
            this.clbTerminal.Size = new System.Drawing.Size(426, 172);
            this.clbTerminal.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSave.Location = new System.Drawing.Point(12, 246);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(111, 36);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Location = new System.Drawing.Point(12, 210);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(426, 24);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(327, 246);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmManualSaveDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 294);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.clbTerminal);
            this.Controls.Add(this.lblTerminal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmManualSaveDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQLServerDb手動保存";
            this.Load += new System.EventHandler(this.frmManualSaveDB_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
