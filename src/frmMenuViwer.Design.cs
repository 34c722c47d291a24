/*
 * Designer layout for the viewer's menu window: five fixed-size buttons for the list, CSV export,
 * trend graph, operation history and alarm history views, plus a File menu (server connection on
 * Ctrl+O, exit) and a Help menu (manual, version info). Each button and menu item is wired to a
 * click handler, and the form hooks Load, FormClosing and KeyDown. KeyPreview is on, so the form's
 * KeyDown sees keystrokes before the focused button does. Dispose also frees the designer
 * component container.
 */
namespace AnalysisMD
{
  partial class frmMenuViwer
  {
    /// <summary>
    /// 必要なデザイナ変数です。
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

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisMD.frmMenuViwer));
      this.btnCSV = new System.Windows.Forms.Button();
      this.btnGraph = new System.Windows.Forms.Button();
      this.btnOpSummary = new System.Windows.Forms.Button();
      this.btnAlarmSummary = new System.Windows.Forms.Button();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.サーバー選択OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.終了XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.取扱い説明書の表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.バージョン情報AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.btnItiran = new System.Windows.Forms.Button();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnCSV
      // 
      this.btnCSV.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnCSV.Location = new System.Drawing.Point(279, 59);
      this.btnCSV.Name = "btnCSV";
      this.btnCSV.Size = new System.Drawing.Size(184, 63);
      this.btnCSV.TabIndex = 0;
      this.btnCSV.Text = "CSV出力";
      this.btnCSV.UseVisualStyleBackColor = true;
      this.btnCSV.Click += new System.EventHandler(this.btnCSV_Click);
      // 
      // btnGraph
      // 
      this.btnGraph.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnGraph.Location = new System.Drawing.Point(38, 162);
      this.btnGraph.Name = "btnGraph";
      this.btnGraph.Size = new System.Drawing.Size(184, 63);
      this.btnGraph.TabIndex = 1;
      this.btnGraph.Text = "トレンドグラフ";
      this.btnGraph.UseVisualStyleBackColor = true;
      this.btnGraph.Click += new System.EventHandler(this.btnGraph_Click);
      // 
      // btnOpSummary
      // 
      this.btnOpSummary.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnOpSummary.Location = new System.Drawing.Point(279, 162);
      this.btnOpSummary.Name = "btnOpSummary";
      this.btnOpSummary.Size = new System.Drawing.Size(184, 63);
      this.btnOpSummary.TabIndex = 2;
      this.btnOpSummary.Text = "操作履歴";
      this.btnOpSummary.UseVisualStyleBackColor = true;
      this.btnOpSummary.Click += new System.EventHandler(this.btnOpSummary_Click);
      // 
      // btnAlarmSummary
      // 
      this.btnAlarmSummary.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnAlarmSummary.Location = new System.Drawing.Point(38, 258);
      this.btnAlarmSummary.Name = "btnAlarmSummary";
      this.btnAlarmSummary.Size = new System.Drawing.Size(184, 63);
      this.btnAlarmSummary.TabIndex = 3;
      this.btnAlarmSummary.Text = "警報履歴";
      this.btnAlarmSummary.UseVisualStyleBackColor = true;
      this.btnAlarmSummary.Click += new System.EventHandler(this.btnAlarmSummary_Click);
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.ヘルプHToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.menuStrip1.Size = new System.Drawing.Size(494, 26);
      this.menuStrip1.TabIndex = 4;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // ファイルFToolStripMenuItem
      // 
      this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.サーバー選択OToolStripMenuItem,
            this.toolStripSeparator2,
            this.終了XToolStripMenuItem});
      this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
      this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(85, 22);
      this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
      // 
      // サーバー選択OToolStripMenuItem
      // 
      this.サーバー選択OToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.サーバー選択OToolStripMenuItem.Name = "サーバー選択OToolStripMenuItem";
      this.サーバー選択OToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
      this.サーバー選択OToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
      this.サーバー選択OToolStripMenuItem.Text = "サーバー接続(&O)";
      this.サーバー選択OToolStripMenuItem.Click += new System.EventHandler(this.サーバー選択OToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(212, 6);
      // 
      // 終了XToolStripMenuItem
      // 
      this.終了XToolStripMenuItem.Name = "終了XToolStripMenuItem";
      this.終了XToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
      this.終了XToolStripMenuItem.Text = "終了(&X)";
      this.終了XToolStripMenuItem.Click += new System.EventHandler(this.終了XToolStripMenuItem_Click);
      // 
      // ヘルプHToolStripMenuItem
      // 
      this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.取扱い説明書の表示ToolStripMenuItem,
            this.toolStripSeparator6,
            this.バージョン情報AToolStripMenuItem});
      this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
      this.ヘルプHToolStripMenuItem.Size = new System.Drawing.Size(75, 22);
      this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
      // 
      // 取扱い説明書の表示ToolStripMenuItem
      // 
      this.取扱い説明書の表示ToolStripMenuItem.Name = "取扱い説明書の表示ToolStripMenuItem";
      this.取扱い説明書の表示ToolStripMenuItem.ShowShortcutKeys = false;
      this.取扱い説明書の表示ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.取扱い説明書の表示ToolStripMenuItem.Text = "取扱い説明書の表示(H)";
      this.取扱い説明書の表示ToolStripMenuItem.Click += new System.EventHandler(this.取扱い説明書の表示ToolStripMenuItem_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(192, 6);
      // 
      // バージョン情報AToolStripMenuItem
      // 
      this.バージョン情報AToolStripMenuItem.Name = "バージョン情報AToolStripMenuItem";
      this.バージョン情報AToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.バージョン情報AToolStripMenuItem.Text = "バージョン情報(&A)...";
      this.バージョン情報AToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報AToolStripMenuItem_Click);
      // 
      // btnItiran
      // 
      this.btnItiran.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.btnItiran.Location = new System.Drawing.Point(38, 59);
      this.btnItiran.Name = "btnItiran";
      this.btnItiran.Size = new System.Drawing.Size(184, 63);
      this.btnItiran.TabIndex = 5;
      this.btnItiran.Text = "一覧画面";
      this.btnItiran.UseVisualStyleBackColor = true;
      this.btnItiran.Click += new System.EventHandler(this.btnItiran_Click);
      // 
      // frmMenuViwer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(494, 402);
      this.Controls.Add(this.btnItiran);
      this.Controls.Add(this.menuStrip1);
      this.Controls.Add(this.btnAlarmSummary);
      this.Controls.Add(this.btnOpSummary);
      this.Controls.Add(this.btnGraph);
      this.Controls.Add(this.btnCSV);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MinimizeBox = true;
      this.Name = "frmMenuViwer";
      this.Text = "MD8データ表示メニュー";
      this.Load += new System.EventHandler(this.frmMenuViwer_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMenuViwer_FormClosing);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMenuViwer_KeyDown);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button btnCSV;
    private System.Windows.Forms.Button btnGraph;
    private System.Windows.Forms.Button btnOpSummary;
    private System.Windows.Forms.Button btnAlarmSummary;
    public System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.Button btnItiran;
    private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem サーバー選択OToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem 終了XToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ヘルプHToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ToolStripMenuItem バージョン情報AToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem 取扱い説明書の表示ToolStripMenuItem;
  }
}
