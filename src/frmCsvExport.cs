using System;
using System.Windows.Forms;
using System.Data;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題7（ビューアーの画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// CSV出力画面（送信器と期間を選んで収録データをCSVファイルに出力）
    /// </summary>
    public class frmCsvExport : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmCsvExport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CSVファイル書き込み（空文字：正常、それ以外：メッセージ）
        /// </summary>
        public string WriteCSV(string path, DataTable tb, ExTreeNode[] terminals, PCData pc, bool isdialog)
        {
            throw new NotImplementedException("課題7（ビューアーの画面）で実装する");
        }

        /// <summary>
        /// 送信器情報の設定
        /// </summary>
        public void TransmitterInfoSetting(dsLogData.送信器設定DataTable tbtrn, bool isperiod)
        {
        }

        /// <summary>
        /// データベースの測定値を表示文字列に変換
        /// </summary>
        public string DBParametersChange(float value)
        {
            throw new NotImplementedException("課題7（ビューアーの画面）で実装する");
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
            this.SuspendLayout();
            // 
            // frmCsvExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Name = "frmCsvExport";
            this.Text = "CSV出力";
            this.ResumeLayout(false);

        }
    }
}
