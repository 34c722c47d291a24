/*
 * Edits the six group names and each transmitter's group, working on the PC and Group objects that
 * the caller sets through the properties before showing the form. On Load, the name boxes, the
 * combo choices of the form "number:name" and one grid row per row of the PC transmitter table are
 * filled, in that order. Editing a name rebuilds the choices and rewrites every row's selection.
 * Pressing 設定 copies the trimmed names into a clone of Group, writes each row's group number into
 * the PC table and the clone's GroupID map, then replaces m_group; GetData hands both objects on
 * inside a GlobalData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD.ctl;
using AnalysisMD.ds;

namespace AnalysisMD
{
    /// <summary>
    /// グループ設定画面（グループ名と送信器のグループ）
    /// </summary>
    /// <remarks>
    /// PC設定画面から開く。グループ1～6の名称を変え、送信器をグループに割り当てる。
    /// 「設定」で PC（送信器設定テーブルのグループ番号）と Group（名称・グループID）に書き戻す。
    /// キャンセルでは渡された値のまま。呼び出し側は結果を確かめずに PC・Group を読み直す。
    /// </remarks>
    public class frmGroupSetting : ChildForm
    {
        #region 定数
        /// <summary>
        /// グループ数
        /// </summary>
        private const int GROUPNUM = 6;
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private PCData m_pc;
        private GroupData m_group;
        /// <summary>
        /// Used only to colour the ID cell of transmitters whose ID appears in this array; null
        /// means no highlighting.
        /// </summary>
        private ExTreeNode[] m_terminals;

        private GroupBox gpGroupName;
        /// <summary>
        /// Index i holds the controls for group i+1; both arrays are filled in InitializeComponent.
        /// </summary>
        private Label[] m_lblGroup = new Label[GROUPNUM];
        private ExTextBox[] m_txtGroup = new ExTextBox[GROUPNUM];
        private GroupBox gpTransmitter;
        private DataGridView dgvGroup;
        private DataGridViewTextBoxColumn col送信器ID;
        private DataGridViewTextBoxColumn col送信器名称;
        private DataGridViewComboBoxColumn colグループ;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region プロパティ
        /// <summary>
        /// PC設定
        /// </summary>
        public PCData PC
        {
            get
            {
                return m_pc;
            }
            set
            {
                m_pc = value;
            }
        }
        /// <summary>
        /// グループ設定
        /// </summary>
        public GroupData Group
        {
            get
            {
                return m_group;
            }
            set
            {
                m_group = value;
            }
        }
        /// <summary>
        /// 送信器
        /// </summary>
        public ExTreeNode[] Terminals
        {
            set
            {
                m_terminals = value;
            }
        }
        #endregion

        public frmGroupSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 設定後の共通データ
        /// </summary>
        /// <remarks>
        /// 共通データ（無ければ新しく作る）の PC・Group をこの画面の値に置き換えて返す。
        /// </remarks>
        public GlobalData GetData()
        {
            // When m_data is set, it is the object returned, so the shared data is changed in
            // place; a null PC or Group leaves that part as it was.
            GlobalData data = (m_data != null) ? m_data : new GlobalData();
            if (m_pc != null)
            {
                data.PC = m_pc;
            }
            if (m_group != null)
            {
                data.Group = m_group;
            }
            return data;
        }

        #region イベント
        private void frmGroupSetting_Load(object sender, EventArgs e)
        {
            // Missing inputs fall back to empty objects so that the lookups below never see null.
            if (m_pc == null)
            {
                m_pc = new PCData();
            }
            if (m_group == null)
            {
                m_group = new GroupData();
            }
            string[] names = GroupNames(m_group);
            for (int i = 0; i < GROUPNUM; i++)
            {
                // Setting Text raises txtGroup_TextChanged for each box, but the combo list is
                // built once below in any case.
                m_txtGroup[i].Text = names[i];
            }
            // The choices must exist before TransmitterSet puts values into the combo cells; the
            // grid has no rows yet, so this call only fills the item list.
            GroupComboSet(names);
            TransmitterSet();
        }

        /// <summary>
        /// 名称を変えたら割り当て欄の選択肢も変える
        /// </summary>
        private void txtGroup_TextChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                // Ignored while the form is not visible; Load builds the choices itself after
                // filling the boxes.
                return;
            }
            string[] names = new string[GROUPNUM];
            for (int i = 0; i < GROUPNUM; i++)
            {
                // The untrimmed text is used here, so the choices can show spaces that SetData
                // later trims away.
                names[i] = m_txtGroup[i].Text;
            }
            GroupComboSet(names);
        }

        /// <summary>
        /// 設定
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // SetData runs before the dialog closes because the caller reads PC and Group
            // afterwards.
            SetData();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Private メソッド
        private static string[] GroupNames(GroupData group)
        {
            return new string[] { group.GroupName1, group.GroupName2, group.GroupName3, group.GroupName4, group.GroupName5, group.GroupName6 };
        }

        /// <summary>
        /// グループ欄の選択肢（"番号:名称"）
        /// </summary>
        private void GroupComboSet(string[] names)
        {
            // After the list changes, each row's current value is rewritten to match one of the
            // new items. For example, renaming group 2 from "A" to "B" turns a cell holding "2:A"
            // into "2:B", with the number taken from the old text by GroupNo.
            colグループ.Items.Clear();
            for (int i = 0; i < GROUPNUM; i++)
            {
                colグループ.Items.Add(GroupText(i + 1, names[i]));
            }
            // 選択中の値を新しい名称の表記に直す
            foreach (DataGridViewRow row in dgvGroup.Rows)
            {
                int no = GroupNo(row);
                row.Cells["colグループ"].Value = GroupText(no, names[no - 1]);
            }
        }

        private static string GroupText(int no, string name)
        {
            // For example, group 3 named "Line" gives "3:Line".
            return no.ToString() + ":" + name;
        }

        /// <summary>
        /// 行で選んでいるグループ番号
        /// </summary>
        private static int GroupNo(DataGridViewRow row)
        {
            string text = Convert.ToString(row.Cells["colグループ"].Value);
            // Only the digits before the first colon are read, so "3:A:B" still gives 3 when a
            // name contains a colon.
            return Convert.ToInt32(text.Substring(0, text.IndexOf(':')));
        }

        /// <summary>
        /// 送信器一覧（接続中の送信器は水色）
        /// </summary>
        private void TransmitterSet()
        {
            string[] names = GroupNames(m_group);
            dgvGroup.Rows.Clear();
            // Select() with no filter returns every row. SetData calls it the same way and pairs
            // its rows with grid rows by index, so the grid must keep the table's order.
            dsLogData.送信器設定Row[] rows = (dsLogData.送信器設定Row[])m_pc.TbTrn.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                int no = rows[i].グループ番号;
                if (no < 1 || no > GROUPNUM)
                {
                    // A number outside 1–6 is shown as group 1, and saving then writes 1 back to
                    // that row.
                    no = 1;
                }
                int index = dgvGroup.Rows.Add();
                DataGridViewRow row = dgvGroup.Rows[index];
                // The ID is shown in hexadecimal; for example, 255 is shown as "FF".
                row.Cells["col送信器ID"].Value = rows[i].送信器ID.ToString("X");
                row.Cells["col送信器名称"].Value = rows[i].送信器名称;
                row.Cells["colグループ"].Value = GroupText(no, names[no - 1]);
                if (m_terminals != null)
                {
                    foreach (ExTreeNode terminal in m_terminals)
                    {
                        // Matching is by transmitter ID, and the first match colours the cell and
                        // ends the search.
                        if (terminal != null && terminal.Transmitter.ID == rows[i].送信器ID)
                        {
                            row.Cells["col送信器ID"].Style.BackColor = Color.Aqua;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 画面の値を PC・Group に書き戻す
        /// </summary>
        private void SetData()
        {
            // Working on a clone leaves m_group unchanged until every value has been gathered.
            GroupData group = m_group.Clone();
            group.GroupName1 = m_txtGroup[0].Text.Trim();
            group.GroupName2 = m_txtGroup[1].Text.Trim();
            group.GroupName3 = m_txtGroup[2].Text.Trim();
            group.GroupName4 = m_txtGroup[3].Text.Trim();
            group.GroupName5 = m_txtGroup[4].Text.Trim();
            group.GroupName6 = m_txtGroup[5].Text.Trim();

            dsLogData.送信器設定Row[] rows = (dsLogData.送信器設定Row[])m_pc.TbTrn.Select();
            // Table row i is paired with grid row i; if the counts differ, the extra entries on
            // either side are skipped.
            for (int i = 0; i < rows.Length && i < dgvGroup.Rows.Count; i++)
            {
                int no = GroupNo(dgvGroup.Rows[i]);
                if (rows[i].グループ番号 != no)
                {
                    // no is 1–6 because it comes from the combo text, so the byte cast keeps its
                    // value.
                    rows[i].グループ番号 = (byte)no;
                }
                // グループIDのキーは送信器ID（10進）
                group.GroupID[rows[i].送信器ID.ToString()] = no;
            }
            m_group = group;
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

        /// <summary>
        /// The six labels and boxes are laid out in two columns of three, with i / 3 picking the
        /// column and i % 3 the row. For example, i = 4 (group 5) lands at x offset 275 and y 52.
        /// Each box accepts at most 12 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpGroupName = new System.Windows.Forms.GroupBox();
            this.gpTransmitter = new System.Windows.Forms.GroupBox();
            this.dgvGroup = new System.Windows.Forms.DataGridView();
            this.col送信器ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col送信器名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colグループ = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpGroupName.SuspendLayout();
            this.gpTransmitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // gpGroupName
            // 
            this.gpGroupName.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpGroupName.Location = new System.Drawing.Point(12, 12);
            this.gpGroupName.Name = "gpGroupName";
            this.gpGroupName.Size = new System.Drawing.Size(560, 120);
            this.gpGroupName.TabIndex = 0;
            this.gpGroupName.TabStop = false;
            this.gpGroupName.Text = "グループ名称";
            for (int i = 0; i < GROUPNUM; i++)
            {
                // 2列×3行
                int x = (i / 3) * 275;
                int y = 22 + (i % 3) * 30;
                this.m_lblGroup[i] = new System.Windows.Forms.Label();
                this.m_lblGroup[i].Location = new System.Drawing.Point(10 + x, y);
                this.m_lblGroup[i].Name = "lblGroup" + (i + 1).ToString();
                this.m_lblGroup[i].Size = new System.Drawing.Size(80, 20);
                this.m_lblGroup[i].Text = "グループ" + (i + 1).ToString();
                this.m_lblGroup[i].TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                this.m_txtGroup[i] = new ExTextBox();
                this.m_txtGroup[i].ImeMode = System.Windows.Forms.ImeMode.On;
                this.m_txtGroup[i].Location = new System.Drawing.Point(95 + x, y);
                this.m_txtGroup[i].MaxLength = 12;
                this.m_txtGroup[i].Name = "txtGroup" + (i + 1).ToString();
                this.m_txtGroup[i].Size = new System.Drawing.Size(170, 20);
                this.m_txtGroup[i].TabIndex = i;
                this.m_txtGroup[i].TextChanged += new System.EventHandler(this.txtGroup_TextChanged);
                this.gpGroupName.Controls.Add(this.m_lblGroup[i]);
                this.gpGroupName.Controls.Add(this.m_txtGroup[i]);
            }
            // 
            // gpTransmitter
            // 
            this.gpTransmitter.Controls.Add(this.dgvGroup);
            this.gpTransmitter.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpTransmitter.Location = new System.Drawing.Point(12, 140);
            this.gpTransmitter.Name = "gpTransmitter";
            this.gpTransmitter.Size = new System.Drawing.Size(560, 300);
            this.gpTransmitter.TabIndex = 1;
            this.gpTransmitter.TabStop = false;
            this.gpTransmitter.Text = "送信器のグループ";
            // 
            // dgvGroup
            // 
            this.dgvGroup.AllowUserToAddRows = false;
            this.dgvGroup.AllowUserToDeleteRows = false;
            this.dgvGroup.AllowUserToResizeRows = false;
            this.dgvGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col送信器ID,
            this.col送信器名称,
            this.colグループ});
            this.dgvGroup.Location = new System.Drawing.Point(10, 22);
            this.dgvGroup.MultiSelect = false;
            this.dgvGroup.Name = "dgvGroup";
            this.dgvGroup.RowHeadersVisible = false;
            this.dgvGroup.RowTemplate.Height = 21;
            this.dgvGroup.Size = new System.Drawing.Size(540, 268);
            this.dgvGroup.TabIndex = 0;
            // 
            // col送信器ID
            // 
            this.col送信器ID.HeaderText = "送信器ID";
            this.col送信器ID.Name = "col送信器ID";
            this.col送信器ID.ReadOnly = true;
            this.col送信器ID.Width = 110;
            // 
            // col送信器名称
            // 
            this.col送信器名称.HeaderText = "送信器名称";
            this.col送信器名称.Name = "col送信器名称";
            this.col送信器名称.ReadOnly = true;
            this.col送信器名称.Width = 180;
            // 
            // colグループ
            // 
            this.colグループ.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colグループ.HeaderText = "グループ";
            this.colグループ.Name = "colグループ";
            this.colグループ.Width = 230;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.Location = new System.Drawing.Point(360, 452);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "設定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(472, 452);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmGroupSetting
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 494);
            this.Controls.Add(this.gpGroupName);
            this.Controls.Add(this.gpTransmitter);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGroupSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "グループ設定";
            this.Load += new System.EventHandler(this.frmGroupSetting_Load);
            this.gpGroupName.ResumeLayout(false);
            this.gpGroupName.PerformLayout();
            this.gpTransmitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroup)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
