/*
 * Subclasses DataGridView so that selection and focus leave no visible highlight: selected cells
 * keep their normal colours and rows draw no focus rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Text;


public class DispDataGridView : DataGridView {

    public DispDataGridView(){
        
    }

    #region 「セルを選択したときにセルの背景色を通常値にしたい」または「全てのセルの色を統一したい」

    //セルを選択したときにセルの背景色を通常値にしたい」の対応
    //参考：http://msdn.microsoft.com/ja-jp/library/system.windows.forms.datagridviewpaintparts.aspx
    protected override void OnSelectionChanged(EventArgs e)
    {
        // Setting the selection colours equal to the normal colours on every selection change
        // makes selected cells look unselected.
        DefaultCellStyle.SelectionForeColor = DefaultCellStyle.ForeColor;
        DefaultCellStyle.SelectionBackColor = DefaultCellStyle.BackColor;

        if ((CurrentCell != null))
        {
            CurrentCell.Style.SelectionForeColor = CurrentCell.Style.ForeColor;
            CurrentCell.Style.SelectionBackColor = CurrentCell.Style.BackColor;
        }
        base.OnSelectionChanged(e);
    }

    /// <summary>Rowの選択表示（フォーカス枠）を隠したい</summary>
    //参考：http://msdn.microsoft.com/ja-jp/library/system.windows.forms.datagridview.rowprepaint.aspx
    protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
    {
        // Clearing the Focus flag stops each row from painting its focus rectangle.
        e.PaintParts &= ~DataGridViewPaintParts.Focus;
        base.OnRowPrePaint(e);
    }

    #endregion
}
