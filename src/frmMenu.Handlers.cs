using System;
using System.Windows.Forms;

namespace AnalysisMD
{
    // 後続の課題で実装（アプリケーションの起動・監視・メニュー処理）。
    // ビューアーが作成するメニュー画面は表示しないので、ここは呼ばれない。
    /// <summary>
    /// メニュー画面（デザイナが結び付けるイベント処理・起動処理・監視処理）
    /// </summary>
    public partial class frmMenu : ctl.BaseForm
    {
        #region フォームイベント

        private void frmMenu_Load(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void frmMenu_Shown(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void frmMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 後続の課題で実装
        }

        private void frmMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 後続の課題で実装
        }

        #endregion

        #region 監視タイマ

        private void tmrWatch_Tick(object state)
        {
            // 後続の課題で実装
        }

        #endregion

        #region 収録データ収集の通知

        private void NotifyLogCollectTimeout()
        {
            // 後続の課題で実装
        }

        private void NotifyLogEndTimeout(string text)
        {
            // 後続の課題で実装
        }

        private void UpdateLogProgress(int count)
        {
            // 後続の課題で実装
        }

        #endregion

        #region メニューイベント

        private void 一覧ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 一覧ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 一覧ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 収録データ収集ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void データ収集ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void データ収集ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void CSVコピー出力ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void CSV出力ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void CSV出力ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void トレンドグラフToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void トレンドグラフToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void トレンドグラフToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 終了ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 終了ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 警報監視ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 警報監視ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 警報監視ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 警報出力クリアToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 警報解除ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        private void 警報解除ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            // 後続の課題で実装
        }

        #endregion
    }
}
