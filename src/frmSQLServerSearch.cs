/*
 * Lists the instance names returned by LogDataDb.InstanceSearch so the user can pick one. The
 * search runs when the form is first shown and again on the re-search button. A caller can set
 * pInstanceName beforehand; after each successful search that name is preselected if it is listed,
 * otherwise the first entry is. OK, Enter or a double-click stores the selected item's text in
 * pInstanceName and closes with DialogResult.OK. Cancel leaves the preset value as it was.
 */
using AnalysisMD.ctl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// サーバー検索画面
    /// </summary>
    /// <remarks>
    /// ネットワーク上のMD8DATAインスタンスを検索して一覧表示し、接続するインスタンスを選択する。
    /// OKで閉じた時、選択したインスタンス名をpInstanceNameで返す。
    /// </remarks>
    public class frmSQLServerSearch : BaseForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ListBox lstInstance;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Holds the preset passed in by the caller and is overwritten only when OK accepts a
        /// selection.
        /// </summary>
        private string m_instancename = string.Empty;
        #endregion

        #region プロパティ
        /// <summary>
        /// インスタンス名（前回設定値を渡し、選択したインスタンスを返す）
        /// </summary>
        public string pInstanceName
        {
            get
            {
                return m_instancename;
            }
            set
            {
                m_instancename = value;
            }
        }
        #endregion

        public frmSQLServerSearch()
        {
            InitializeComponent();
        }

        private void frmSQLServerSearch_Shown(object sender, EventArgs e)
        {
            // Shown fires after the form is first displayed, so the wait cursor and status text
            // are visible during the first search.
            InstanceSearch();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            InstanceSearch();
        }

        /// <summary>
        /// インスタンスを検索して一覧に表示する
        /// </summary>
        private void InstanceSearch()
        {
            // Both buttons are disabled and the list is cleared first, so a second search cannot
            // start and a stale entry cannot be accepted while the call blocks the UI thread.
            btnSearch.Enabled = false;
            btnOk.Enabled = false;
            lstInstance.Items.Clear();
            lblStatus.Text = "サーバーを検索しています";
            this.Cursor = Cursors.WaitCursor;
            // Forces the cleared list and status text to paint now, because the search runs
            // synchronously and nothing repaints until it returns.
            this.Refresh();

            try
            {
                LogDataDb logdb = new LogDataDb();
                string[] instances = logdb.InstanceSearch();
                lstInstance.Items.AddRange(instances);

                if (instances.Length == 0)
                {
                    lblStatus.Text = "サーバーが見つかりませんでした";
                }
                else
                {
                    lblStatus.Text = instances.Length.ToString() + "件のサーバーが見つかりました";
                    // 前回設定値があれば選択する
                    int index = lstInstance.Items.IndexOf(m_instancename);
                    // Setting SelectedIndex raises SelectedIndexChanged, which also enables OK.
                    lstInstance.SelectedIndex = (index >= 0) ? index : 0;
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InstanceSearch", ex);
                lblStatus.Text = "サーバーを検索できませんでした";
                MessageBox.Show(this, "サーバーを検索できませんでした。\r\n" + ex.Message, "サーバー検索",
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                btnSearch.Enabled = true;
                // Recomputed after success and failure alike, so OK is enabled only when the list
                // has a selection.
                btnOk.Enabled = (lstInstance.SelectedIndex >= 0);
            }
        }

        private void lstInstance_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = (lstInstance.SelectedIndex >= 0);
        }

        private void lstInstance_DoubleClick(object sender, EventArgs e)
        {
            if (lstInstance.SelectedIndex >= 0)
            {
                // Goes through PerformClick so a double-click follows the same path as pressing
                // OK.
                btnOk.PerformClick();
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (lstInstance.SelectedIndex < 0)
            {
                return;
            }
            m_instancename = lstInstance.SelectedItem.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lstInstance = new System.Windows.Forms.ListBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.Location = new System.Drawing.Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(300, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "接続するサーバー（インスタンス）を選択して下さい。";
            // 
            // lstInstance
            // 
            this.lstInstance.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstInstance.FormattingEnabled = true;
            this.lstInstance.Location = new System.Drawing.Point(19, 40);
            this.lstInstance.Name = "lstInstance";
            this.lstInstance.Size = new System.Drawing.Size(356, 148);
            this.lstInstance.TabIndex = 1;
            this.lstInstance.SelectedIndexChanged += new System.EventHandler(this.lstInstance_SelectedIndexChanged);
            this.lstInstance.DoubleClick += new System.EventHandler(this.lstInstance_DoubleClick);
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(16, 196);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(359, 18);
            this.lblStatus.TabIndex = 2;
            // 
            // btnSearch
            // 
            this.btnSearch.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSearch.Location = new System.Drawing.Point(19, 224);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(100, 32);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "再検索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.Location = new System.Drawing.Point(169, 224);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 32);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(275, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSQLServerSearch
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 272);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lstInstance);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSQLServerSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "サーバー検索";
            this.Shown += new System.EventHandler(this.frmSQLServerSearch_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
