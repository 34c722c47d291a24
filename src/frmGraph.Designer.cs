using AnalysisMD.ctl;

namespace AnalysisMD
{
    partial class frmGraph
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.印刷プレビューToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.印刷PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.トレンドグラフデータ設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.トレンドグラフ軸ラベル設定EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.トレンドグラフデータの表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintDoc = new System.Drawing.Printing.PrintDocument();
            this.pnPrint = new System.Windows.Forms.Panel();
            this.pnScroll = new System.Windows.Forms.Panel();
            this.pnGraph = new System.Windows.Forms.Panel();
            this.lblUnit2 = new System.Windows.Forms.Label();
            this.lblUnit1 = new System.Windows.Forms.Label();
            this.picTrendGraph = new System.Windows.Forms.PictureBox();
            this.contextGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.前に戻るToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.元に戻すToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.右にスクロールToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.左にスクロールToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dgvgraph = new System.Windows.Forms.DataGridView();
            this.lblStatus = new ExLabel();
            this.progGraph = new System.Windows.Forms.ProgressBar();
            this.menuStrip1.SuspendLayout();
            this.pnPrint.SuspendLayout();
            this.pnScroll.SuspendLayout();
            this.pnGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTrendGraph)).BeginInit();
            this.contextGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvgraph)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルToolStripMenuItem,
            this.設定ToolStripMenuItem,
            this.表示ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(994, 26);
            this.menuStrip1.TabIndex = 14;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ファイルToolStripMenuItem
            // 
            this.ファイルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.印刷プレビューToolStripMenuItem,
            this.印刷PToolStripMenuItem});
            this.ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            this.ファイルToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F)));
            this.ファイルToolStripMenuItem.ShowShortcutKeys = false;
            this.ファイルToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
            this.ファイルToolStripMenuItem.Text = "ファイル(F)";
            // 
            // 印刷プレビューToolStripMenuItem
            // 
            this.印刷プレビューToolStripMenuItem.Name = "印刷プレビューToolStripMenuItem";
            this.印刷プレビューToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.B)));
            this.印刷プレビューToolStripMenuItem.ShowShortcutKeys = false;
            this.印刷プレビューToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.印刷プレビューToolStripMenuItem.Text = "印刷プレビュー(B)";
            this.印刷プレビューToolStripMenuItem.Click += new System.EventHandler(this.印刷プレビューoolStripMenuItem_Click);
            // 
            // 印刷PToolStripMenuItem
            // 
            this.印刷PToolStripMenuItem.Name = "印刷PToolStripMenuItem";
            this.印刷PToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.P)));
            this.印刷PToolStripMenuItem.ShowShortcutKeys = false;
            this.印刷PToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.印刷PToolStripMenuItem.Text = "印刷(P)";
            this.印刷PToolStripMenuItem.Click += new System.EventHandler(this.印刷ToolStripMenuItem_Click);
            // 
            // 設定ToolStripMenuItem
            // 
            this.設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.トレンドグラフデータ設定ToolStripMenuItem,
            this.トレンドグラフ軸ラベル設定EToolStripMenuItem});
            this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            this.設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S)));
            this.設定ToolStripMenuItem.Size = new System.Drawing.Size(62, 22);
            this.設定ToolStripMenuItem.Text = "設定(S)";
            // 
            // トレンドグラフデータ設定ToolStripMenuItem
            // 
            this.トレンドグラフデータ設定ToolStripMenuItem.Name = "トレンドグラフデータ設定ToolStripMenuItem";
            this.トレンドグラフデータ設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.G)));
            this.トレンドグラフデータ設定ToolStripMenuItem.ShowShortcutKeys = false;
            this.トレンドグラフデータ設定ToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.トレンドグラフデータ設定ToolStripMenuItem.Text = "トレンドグラフ設定(G)";
            this.トレンドグラフデータ設定ToolStripMenuItem.Click += new System.EventHandler(this.トレンドグラフ設定ToolStripMenuItem_Click);
            // 
            // トレンドグラフ軸ラベル設定EToolStripMenuItem
            // 
            this.トレンドグラフ軸ラベル設定EToolStripMenuItem.Name = "トレンドグラフ軸ラベル設定EToolStripMenuItem";
            this.トレンドグラフ軸ラベル設定EToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.トレンドグラフ軸ラベル設定EToolStripMenuItem.Text = "トレンドグラフ軸ラベル設定(&E)";
            this.トレンドグラフ軸ラベル設定EToolStripMenuItem.Click += new System.EventHandler(this.トレンドグラフ単位設定EToolStripMenuItem_Click);
            // 
            // 表示ToolStripMenuItem
            // 
            this.表示ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.トレンドグラフデータの表示ToolStripMenuItem});
            this.表示ToolStripMenuItem.Name = "表示ToolStripMenuItem";
            this.表示ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.V)));
            this.表示ToolStripMenuItem.ShowShortcutKeys = false;
            this.表示ToolStripMenuItem.Size = new System.Drawing.Size(62, 22);
            this.表示ToolStripMenuItem.Text = "表示(V)";
            // 
            // トレンドグラフデータの表示ToolStripMenuItem
            // 
            this.トレンドグラフデータの表示ToolStripMenuItem.Name = "トレンドグラフデータの表示ToolStripMenuItem";
            this.トレンドグラフデータの表示ToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.トレンドグラフデータの表示ToolStripMenuItem.Text = "トレンドグラフデータの表示(T)";
            this.トレンドグラフデータの表示ToolStripMenuItem.Click += new System.EventHandler(this.トレンドグラフデータの表示ToolStripMenuItem_Click);
            // 
            // PrintDoc
            // 
            this.PrintDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDoc_PrintPage);
            // 
            // pnPrint
            // 
            this.pnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnPrint.BackColor = System.Drawing.Color.White;
            this.pnPrint.Controls.Add(this.pnScroll);
            this.pnPrint.Controls.Add(this.dgvgraph);
            this.pnPrint.Location = new System.Drawing.Point(6, 26);
            this.pnPrint.Name = "pnPrint";
            this.pnPrint.Size = new System.Drawing.Size(983, 654);
            this.pnPrint.TabIndex = 27;
            // 
            // pnScroll
            // 
            this.pnScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnScroll.AutoScroll = true;
            this.pnScroll.Controls.Add(this.pnGraph);
            this.pnScroll.Location = new System.Drawing.Point(2, 0);
            this.pnScroll.Name = "pnScroll";
            this.pnScroll.Size = new System.Drawing.Size(981, 454);
            this.pnScroll.TabIndex = 29;
            // 
            // pnGraph
            // 
            this.pnGraph.AutoSize = true;
            this.pnGraph.BackColor = System.Drawing.Color.White;
            this.pnGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnGraph.Controls.Add(this.lblUnit2);
            this.pnGraph.Controls.Add(this.lblUnit1);
            this.pnGraph.Controls.Add(this.picTrendGraph);
            this.pnGraph.Location = new System.Drawing.Point(0, 0);
            this.pnGraph.Name = "pnGraph";
            this.pnGraph.Size = new System.Drawing.Size(981, 453);
            this.pnGraph.TabIndex = 27;
            this.pnGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.pnGraph_Paint);
            // 
            // lblUnit2
            // 
            this.lblUnit2.Location = new System.Drawing.Point(932, 15);
            this.lblUnit2.Name = "lblUnit2";
            this.lblUnit2.Size = new System.Drawing.Size(40, 12);
            this.lblUnit2.TabIndex = 28;
            this.lblUnit2.Text = "単位";
            this.lblUnit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUnit2.UseMnemonic = false;
            // 
            // lblUnit1
            // 
            this.lblUnit1.Location = new System.Drawing.Point(3, 15);
            this.lblUnit1.Name = "lblUnit1";
            this.lblUnit1.Size = new System.Drawing.Size(40, 12);
            this.lblUnit1.TabIndex = 27;
            this.lblUnit1.Text = "単位";
            this.lblUnit1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblUnit1.UseMnemonic = false;
            // 
            // picTrendGraph
            // 
            this.picTrendGraph.BackColor = System.Drawing.Color.White;
            this.picTrendGraph.ContextMenuStrip = this.contextGraph;
            this.picTrendGraph.Location = new System.Drawing.Point(1, 30);
            this.picTrendGraph.Name = "picTrendGraph";
            this.picTrendGraph.Size = new System.Drawing.Size(975, 376);
            this.picTrendGraph.TabIndex = 25;
            this.picTrendGraph.TabStop = false;
            this.picTrendGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picTrendGraph_MouseMove);
            this.picTrendGraph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picTrendGraph_MouseDown);
            this.picTrendGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.picTrendGraph_Paint);
            this.picTrendGraph.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picTrendGraph_MouseUp);
            // 
            // contextGraph
            // 
            this.contextGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.前に戻るToolStripMenuItem,
            this.元に戻すToolStripMenuItem,
            this.toolStripSeparator1,
            this.右にスクロールToolStripMenuItem,
            this.左にスクロールToolStripMenuItem});
            this.contextGraph.Name = "contextGraph";
            this.contextGraph.Size = new System.Drawing.Size(161, 98);
            // 
            // 前に戻るToolStripMenuItem
            // 
            this.前に戻るToolStripMenuItem.Enabled = false;
            this.前に戻るToolStripMenuItem.Name = "前に戻るToolStripMenuItem";
            this.前に戻るToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.前に戻るToolStripMenuItem.Text = "前に戻る";
            this.前に戻るToolStripMenuItem.Click += new System.EventHandler(this.前に戻るToolStripMenuItem_Click);
            // 
            // 元に戻すToolStripMenuItem
            // 
            this.元に戻すToolStripMenuItem.Enabled = false;
            this.元に戻すToolStripMenuItem.Name = "元に戻すToolStripMenuItem";
            this.元に戻すToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.元に戻すToolStripMenuItem.Text = "元に戻す";
            this.元に戻すToolStripMenuItem.Click += new System.EventHandler(this.元に戻すToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // 右にスクロールToolStripMenuItem
            // 
            this.右にスクロールToolStripMenuItem.Name = "右にスクロールToolStripMenuItem";
            this.右にスクロールToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.右にスクロールToolStripMenuItem.Text = "右にスクロール";
            this.右にスクロールToolStripMenuItem.Click += new System.EventHandler(this.右にスクロールToolStripMenuItem_Click);
            // 
            // 左にスクロールToolStripMenuItem
            // 
            this.左にスクロールToolStripMenuItem.Name = "左にスクロールToolStripMenuItem";
            this.左にスクロールToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.左にスクロールToolStripMenuItem.Text = "左にスクロール";
            this.左にスクロールToolStripMenuItem.Click += new System.EventHandler(this.左にスクロールToolStripMenuItem_Click);
            // 
            // dgvgraph
            // 
            this.dgvgraph.AllowUserToAddRows = false;
            this.dgvgraph.AllowUserToDeleteRows = false;
            this.dgvgraph.AllowUserToResizeColumns = false;
            this.dgvgraph.AllowUserToResizeRows = false;
            this.dgvgraph.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvgraph.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvgraph.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvgraph.ColumnHeadersHeight = 30;
            this.dgvgraph.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvgraph.EnableHeadersVisualStyles = false;
            this.dgvgraph.Location = new System.Drawing.Point(2, 457);
            this.dgvgraph.Name = "dgvgraph";
            this.dgvgraph.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvgraph.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvgraph.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvgraph.RowTemplate.Height = 19;
            this.dgvgraph.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvgraph.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvgraph.Size = new System.Drawing.Size(980, 197);
            this.dgvgraph.TabIndex = 28;
            this.dgvgraph.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvgraph_CellValueChanged);
            this.dgvgraph.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvgraph_Scroll);
            this.dgvgraph.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvgraph_CellPainting);
            this.dgvgraph.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvgraph_CurrentCellDirtyStateChanged);
            this.dgvgraph.Paint += new System.Windows.Forms.PaintEventHandler(this.dgvgraph_Paint);
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.White;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(611, 2);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ProgressNum = 6;
            this.lblStatus.ProgressText = "";
            this.lblStatus.Size = new System.Drawing.Size(190, 21);
            this.lblStatus.TabIndex = 29;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progGraph
            // 
            this.progGraph.Location = new System.Drawing.Point(809, 1);
            this.progGraph.Name = "progGraph";
            this.progGraph.Size = new System.Drawing.Size(184, 23);
            this.progGraph.TabIndex = 28;
            // 
            // frmGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(994, 680);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progGraph);
            this.Controls.Add(this.pnPrint);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1010, 718);
            this.MinimumSize = new System.Drawing.Size(700, 600);
            this.Name = "frmGraph";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "トレンドグラフ";
            this.Load += new System.EventHandler(this.frmGraph_Load);
            this.Shown += new System.EventHandler(this.frmGraph_Shown);
            this.Activated += new System.EventHandler(this.frmGraph_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmGraph_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGraph_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmGraph_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnPrint.ResumeLayout(false);
            this.pnScroll.ResumeLayout(false);
            this.pnScroll.PerformLayout();
            this.pnGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picTrendGraph)).EndInit();
            this.contextGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvgraph)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 設定ToolStripMenuItem;
        private System.Drawing.Printing.PrintDocument PrintDoc;
        private System.Windows.Forms.Panel pnPrint;
        private System.Windows.Forms.DataGridView dgvgraph;
        private System.Windows.Forms.Panel pnScroll;
        private System.Windows.Forms.Panel pnGraph;
        private System.Windows.Forms.Label lblUnit2;
        private System.Windows.Forms.Label lblUnit1;
        private System.Windows.Forms.PictureBox picTrendGraph;
        private ExLabel lblStatus;
        private System.Windows.Forms.ProgressBar progGraph;
        private System.Windows.Forms.ToolStripMenuItem ファイルToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 印刷プレビューToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 印刷PToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem トレンドグラフデータの表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem トレンドグラフデータ設定ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextGraph;
        private System.Windows.Forms.ToolStripMenuItem 元に戻すToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 前に戻るToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem トレンドグラフ軸ラベル設定EToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 右にスクロールToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 左にスクロールToolStripMenuItem;
    }
}
