/*
 * Edits the trend graph unit list, where each unit is an axis label with a decimal count. The grid
 * shows m_tbunit sorted by NO, and each row's Tag holds the row's ID. Each button writes straight
 * to the database through a new LogDataDb from UnitDb. UnitListReload then reads the whole table
 * back, replaces m_tbunit, sets IsChange and redraws the grid with a chosen row selected.
 * Selecting a row copies its values into the input fields, and UnitCheck compares the input
 * against the grid before any add or change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// トレンドグラフ軸ラベル（単位一覧）設定画面（アプリケーションのみ）
    /// 追加・変更・削除・並べ替えはその場でデータベースのトレンドグラフ単位一覧に書き込み、
    /// 読み直した一覧をtbUnitに返す。
    /// </summary>
    public class frmGraphUnit : ChildForm
    {
        #region 定数
        /// <summary>登録できる単位の最大数（InsertUnitListが空きを探すID 0～29）</summary>
        private const int MAXUNITNUM = 30;
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts as whatever the caller assigns to tbUnit, and each successful reload replaces it;
        /// when it is null the grid stays empty.
        /// </summary>
        private dsLogData.トレンドグラフ単位一覧DataTable m_tbunit;
        /// <summary>
        /// Only a successful UnitListReload sets this, and nothing in this form sets it back to
        /// false.
        /// </summary>
        private bool m_ischange;
        private DataGridView dgvUnit;
        private DataGridViewTextBoxColumn colNo;
        private DataGridViewTextBoxColumn colUnit;
        private DataGridViewTextBoxColumn colDecimal;
        private Label lblUnit;
        private TextBox txtUnit;
        private Label lblDecimal;
        private NumericUpDown numDecimal;
        private Button btnAdd;
        private Button btnChange;
        private Button btnDelete;
        private Button btnUp;
        private Button btnDown;
        private Button btnClose;
        #endregion

        #region プロパティ
        /// <summary>
        /// トレンドグラフ単位一覧
        /// </summary>
        public dsLogData.トレンドグラフ単位一覧DataTable tbUnit
        {
            get
            {
                return m_tbunit;
            }
            set
            {
                m_tbunit = value;
            }
        }
        /// <summary>
        /// 単位一覧を変更した
        /// </summary>
        public bool IsChange
        {
            get
            {
                return m_ischange;
            }
        }
        #endregion

        public frmGraphUnit()
        {
            InitializeComponent();
        }

        #region メソッド
        /// <summary>
        /// 単位一覧を操作するLogDataDb（共通データがあればそのインスタンス）
        /// </summary>
        private LogDataDb UnitDb()
        {
            // A new instance is made on each call and callers dispose it with using; when m_data
            // is null the instance name and timeout keep LogDataDb's own defaults.
            LogDataDb ldd = new LogDataDb();
            if (m_data != null)
            {
                ldd.InstanceName = m_data.Instance;
                ldd.DBTimeOut = m_data.PC.DBTimeOut;
            }
            return ldd;
        }

        /// <summary>
        /// 単位一覧を番号順に表示する
        /// </summary>
        private void UnitListDisplay(int selectindex)
        {
            // Clearing first means that calling this again after a reload never leaves duplicate
            // rows.
            dgvUnit.Rows.Clear();
            if (m_tbunit == null)
            {
                return;
            }
            // An empty filter selects every row, sorted by NO ascending, so a grid index matches
            // the NO order that Up and Down depend on.
            foreach (DataRow row in m_tbunit.Select("", "NO"))
            {
                int index = dgvUnit.Rows.Add(row["NO"].ToString(), row["単位"].ToString(), row["少数点位置"].ToString());
                // Delete reads this ID back from the Tag, while change and move identify a row by
                // its unit name.
                dgvUnit.Rows[index].Tag = row["ID"];
            }
            // An out-of-range index, such as -1, is ignored and the grid keeps its default
            // selection.
            if (selectindex >= 0 && selectindex < dgvUnit.Rows.Count)
            {
                dgvUnit.ClearSelection();
                dgvUnit.Rows[selectindex].Selected = true;
                dgvUnit.CurrentCell = dgvUnit.Rows[selectindex].Cells[0];
            }
        }

        /// <summary>
        /// データベースから読み直して表示する
        /// </summary>
        private void UnitListReload(int selectindex)
        {
            string strerror = string.Empty;
            using (LogDataDb ldd = UnitDb())
            {
                dsLogData.トレンドグラフ単位一覧DataTable tb = ldd.ReadUnitListData(ref strerror);
                // When the read fails, the old table stays in place and IsChange is not set; the
                // grid is also not redrawn, even though the database write before this call may
                // already have happened.
                if (strerror != string.Empty)
                {
                    m_msg.MessageShowDefault1(this, "単位一覧をサーバーから取得できませんでした。\r\n" + strerror, "トレンドグラフ軸ラベル設定",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                m_tbunit = tb;
            }
            m_ischange = true;
            UnitListDisplay(selectindex);
        }

        /// <summary>
        /// Prefers the selected row and falls back to the current cell's row; returns -1 when
        /// neither exists, for example on an empty grid.
        /// </summary>
        private int SelectIndex()
        {
            if (dgvUnit.SelectedRows.Count > 0)
            {
                return dgvUnit.SelectedRows[0].Index;
            }
            if (dgvUnit.CurrentCell != null)
            {
                return dgvUnit.CurrentCell.RowIndex;
            }
            return -1;
        }

        /// <summary>
        /// 入力した単位の確認（同じ単位は登録できない）
        /// </summary>
        private bool UnitCheck(string unit, int exceptindex)
        {
            string errmsg = string.Empty;
            if (unit == string.Empty)
            {
                errmsg = "単位を入力してください。";
            }
            else if (unit == "設定無し")
            {
                errmsg = "「設定無し」は単位に使用できません。";
            }
            else
            {
                // Compares the trimmed input with each name exactly as shown, case-sensitive;
                // exceptindex skips the row being changed, so keeping its own name passes, while
                // Add passes -1 so every row is checked.
                for (int i = 0; i < dgvUnit.Rows.Count; i++)
                {
                    if (i != exceptindex && Convert.ToString(dgvUnit.Rows[i].Cells[1].Value) == unit)
                    {
                        errmsg = "「" + unit + "」は登録済みです。";
                    }
                }
            }
            if (errmsg != string.Empty)
            {
                m_msg.MessageShowDefault1(this, errmsg, "トレンドグラフ軸ラベル設定", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 2行の番号を入れ替える
        /// </summary>
        private void UnitSwap(int index1, int index2)
        {
            // Names are read because UpdateUnitNO identifies rows by unit name, not by ID.
            string unit1 = dgvUnit.Rows[index1].Cells[1].Value.ToString();
            string unit2 = dgvUnit.Rows[index2].Cells[1].Value.ToString();
            int no1 = Convert.ToInt32(dgvUnit.Rows[index1].Cells[0].Value);
            int no2 = Convert.ToInt32(dgvUnit.Rows[index2].Cells[0].Value);
            // 番号が同じときは並び順の番号を振る
            if (no1 == no2)
            {
                // Example: rows at index 2 and 3 both have NO 5, so they become 3 and 4, and after
                // the swap the first unit gets 4 and the second gets 3.
                no1 = index1 + 1;
                no2 = index2 + 1;
            }
            using (LogDataDb ldd = UnitDb())
            {
                ldd.UpdateUnitNO(unit1, no2);
                ldd.UpdateUnitNO(unit2, no1);
            }
            // Selecting index2 moves the selection along with the row that was moved.
            UnitListReload(index2);
        }
        #endregion

        #region イベント
        private void frmGraphUnit_Load(object sender, EventArgs e)
        {
            UnitListDisplay(0);
        }

        /// <summary>
        /// 選択した単位を入力欄へ
        /// </summary>
        private void dgvUnit_SelectionChanged(object sender, EventArgs e)
        {
            // 行の追加中（値が入る前）と画面を閉じる時は何もしない
            int index = SelectIndex();
            // A row with no value in its third cell is skipped, so half-filled rows never reach
            // Convert.
            if (this.Disposing || this.IsDisposed || index < 0 || index >= dgvUnit.Rows.Count || dgvUnit.Rows[index].Cells[2].Value == null)
            {
                return;
            }
            txtUnit.Text = Convert.ToString(dgvUnit.Rows[index].Cells[1].Value);
            // Clamps to the control's range, 0 to 3, so a stored 5 shows as 3 instead of throwing.
            numDecimal.Value = Math.Min(numDecimal.Maximum, Math.Max(numDecimal.Minimum, Convert.ToDecimal(dgvUnit.Rows[index].Cells[2].Value)));
        }

        /// <summary>
        /// 追加：番号は最後
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            string unit = txtUnit.Text.Trim();
            if (!UnitCheck(unit, -1))
            {
                return;
            }
            // Counts the grid rows, which match the loaded table, so a 30th unit is still accepted
            // and a 31st is refused.
            if (dgvUnit.Rows.Count >= MAXUNITNUM)
            {
                m_msg.MessageShowDefault1(this, "単位は" + MAXUNITNUM.ToString() + "件まで登録できます。", "トレンドグラフ軸ラベル設定",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            bool result;
            using (LogDataDb ldd = UnitDb())
            {
                result = ldd.InsertUnitList(unit, (int)numDecimal.Value);
            }
            if (result == false)
            {
                m_msg.MessageShowDefault1(this, "単位を追加できませんでした。", "トレンドグラフ軸ラベル設定", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Passing the old row count selects the new last row: with 4 rows, index 4 is the
            // fifth row after the insert. If the insert failed, the index is out of range and
            // nothing is selected.
            UnitListReload(dgvUnit.Rows.Count);
        }

        /// <summary>
        /// 変更：選択した単位の名称と小数点以下の桁数
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e)
        {
            int index = SelectIndex();
            if (index < 0)
            {
                return;
            }
            string unit = txtUnit.Text.Trim();
            if (!UnitCheck(unit, index))
            {
                return;
            }
            using (LogDataDb ldd = UnitDb())
            {
                // The old name from the grid picks the database row, and the trimmed input becomes
                // its new name.
                ldd.UpdateUnitList(dgvUnit.Rows[index].Cells[1].Value.ToString(), unit, (int)numDecimal.Value);
            }
            UnitListReload(index);
        }

        /// <summary>
        /// 削除：確認してから
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            int index = SelectIndex();
            if (index < 0)
            {
                return;
            }
            string unit = dgvUnit.Rows[index].Cells[1].Value.ToString();
            DialogResult result = m_msg.MessageShowDefault1(this, "「" + unit + "」を削除してよろしいですか？", "トレンドグラフ軸ラベル設定",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                return;
            }
            bool isdelete;
            using (LogDataDb ldd = UnitDb())
            {
                // The delete uses the ID kept in the row's Tag, not the displayed name.
                isdelete = ldd.DeleteUnitList(Convert.ToInt32(dgvUnit.Rows[index].Tag));
            }
            if (isdelete == false)
            {
                m_msg.MessageShowDefault1(this, "「" + unit + "」を削除できませんでした。", "トレンドグラフ軸ラベル設定", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Selects the row above the deleted one; deleting the top row selects the new top row.
            UnitListReload(Math.Max(0, index - 1));
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            int index = SelectIndex();
            // The top row, index 0, cannot move up, and -1 (no selection) is excluded as well.
            if (index > 0)
            {
                UnitSwap(index, index - 1);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            int index = SelectIndex();
            // The last row cannot move down.
            if (index >= 0 && index < dgvUnit.Rows.Count - 1)
            {
                UnitSwap(index, index + 1);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Disposes the designer components before the base form's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 90 by 28 button at the given position and attaches the click handler, so the
        /// layout code can create each button in one line.
        /// </summary>
        private Button NewButton(string name, string text, int x, int y, int tabindex, EventHandler click)
        {
            Button btn = new Button();
            btn.Location = new Point(x, y);
            btn.Name = name;
            btn.Size = new Size(90, 28);
            btn.TabIndex = tabindex;
            btn.Text = text;
            btn.UseVisualStyleBackColor = true;
            btn.Click += click;
            return btn;
        }

        /// <summary>
        /// The grid is read-only with a single full-row selection, so rows change only through the
        /// buttons. The unit box allows 20 characters, numDecimal ranges from 0 to 3, and
        /// CancelButton makes Esc act like the close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvUnit = new System.Windows.Forms.DataGridView();
            this.colNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDecimal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblUnit = new System.Windows.Forms.Label();
            this.txtUnit = new System.Windows.Forms.TextBox();
            this.lblDecimal = new System.Windows.Forms.Label();
            this.numDecimal = new System.Windows.Forms.NumericUpDown();
            this.btnAdd = NewButton("btnAdd", "追加", 290, 12, 4, new System.EventHandler(this.btnAdd_Click));
            this.btnChange = NewButton("btnChange", "変更", 290, 46, 5, new System.EventHandler(this.btnChange_Click));
            this.btnDelete = NewButton("btnDelete", "削除", 290, 80, 6, new System.EventHandler(this.btnDelete_Click));
            this.btnUp = NewButton("btnUp", "上へ", 290, 134, 7, new System.EventHandler(this.btnUp_Click));
            this.btnDown = NewButton("btnDown", "下へ", 290, 168, 8, new System.EventHandler(this.btnDown_Click));
            this.btnClose = NewButton("btnClose", "閉じる", 290, 400, 9, new System.EventHandler(this.btnClose_Click));
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDecimal)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvUnit
            // 
            this.dgvUnit.AllowUserToAddRows = false;
            this.dgvUnit.AllowUserToDeleteRows = false;
            this.dgvUnit.AllowUserToResizeRows = false;
            this.dgvUnit.BackgroundColor = System.Drawing.Color.White;
            this.dgvUnit.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUnit.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNo,
            this.colUnit,
            this.colDecimal});
            this.dgvUnit.Location = new System.Drawing.Point(12, 12);
            this.dgvUnit.MultiSelect = false;
            this.dgvUnit.Name = "dgvUnit";
            this.dgvUnit.ReadOnly = true;
            this.dgvUnit.RowHeadersVisible = false;
            this.dgvUnit.RowTemplate.Height = 21;
            this.dgvUnit.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvUnit.Size = new System.Drawing.Size(266, 350);
            this.dgvUnit.TabIndex = 0;
            this.dgvUnit.SelectionChanged += new System.EventHandler(this.dgvUnit_SelectionChanged);
            // 
            // colNo
            // 
            this.colNo.HeaderText = "番号";
            this.colNo.Name = "colNo";
            this.colNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNo.Width = 50;
            // 
            // colUnit
            // 
            this.colUnit.HeaderText = "単位（軸ラベル）";
            this.colUnit.Name = "colUnit";
            this.colUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colUnit.Width = 120;
            // 
            // colDecimal
            // 
            this.colDecimal.HeaderText = "小数点以下";
            this.colDecimal.Name = "colDecimal";
            this.colDecimal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDecimal.Width = 75;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(12, 377);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Text = "単位";
            // 
            // txtUnit
            // 
            this.txtUnit.Location = new System.Drawing.Point(48, 374);
            this.txtUnit.MaxLength = 20;
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.Size = new System.Drawing.Size(100, 19);
            this.txtUnit.TabIndex = 1;
            // 
            // lblDecimal
            // 
            this.lblDecimal.AutoSize = true;
            this.lblDecimal.Location = new System.Drawing.Point(160, 377);
            this.lblDecimal.Name = "lblDecimal";
            this.lblDecimal.Text = "小数点以下";
            // 
            // numDecimal
            // 
            this.numDecimal.Location = new System.Drawing.Point(228, 374);
            this.numDecimal.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numDecimal.Name = "numDecimal";
            this.numDecimal.Size = new System.Drawing.Size(50, 19);
            this.numDecimal.TabIndex = 2;
            // 
            // frmGraphUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(392, 440);
            this.Controls.Add(this.dgvUnit);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.txtUnit);
            this.Controls.Add(this.lblDecimal);
            this.Controls.Add(this.numDecimal);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGraphUnit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "トレンドグラフ軸ラベル設定";
            this.Load += new System.EventHandler(this.frmGraphUnit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDecimal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
