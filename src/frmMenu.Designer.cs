namespace AnalysisMD
{
    partial class frmMenu
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripMenuItem モニタリングデータ取得MenuItem;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMenu));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.操作ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.一覧ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.収録データ収集DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CSV出力ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.トレンドグラフToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.収録データファイルの分割ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.収録データファイルの結合ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.データ転送ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.システムバックアップToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.終了ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.警報出力ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.警報監視ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.受信器接点警報クリアToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.履歴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.操作履歴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.警報履歴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ログインアウトToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.パスワード変更PToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.取扱い説明書の表示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.スペースToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.デバッグToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Modbus出力ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.送信器手動登録ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.受信器モニタリングログToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.受信器時計読み書きToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.警報データToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.収録データテキストToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.通信トリガ監視ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.強制タイムアウトToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.リセットToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.テストToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.テストメールToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SQLServerDb手動保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dBを復元してソフトを閉じるToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.履歴一括追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnWarning = new AnalysisMD.ctl.FlushButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.treeNetwork = new ExTreeView(this.components);
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.無線経路ツリーToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.元に戻すToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.送信器登録NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPC = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PC設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTransmitterMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.送信器設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.中継器に設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.追加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.無線テスト通信ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.切り取りToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.貼り付けToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsReceiverMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.受信器設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.追加toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.貼り付けPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.削除ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.lstRooting = new System.Windows.Forms.ListView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statuslabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statuslabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statuslabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statuslabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblTimeOut = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            モニタリングデータ取得MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.cmsPC.SuspendLayout();
            this.cmsTransmitterMenu.SuspendLayout();
            this.cmsReceiverMenu.SuspendLayout();
            this.cmsList.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // モニタリングデータ取得MenuItem
            // 
            モニタリングデータ取得MenuItem.Name = "モニタリングデータ取得ToolStripMenuItem";
            モニタリングデータ取得MenuItem.Size = new System.Drawing.Size(237, 22);
            モニタリングデータ取得MenuItem.Text = "モニタリングデータ取得";
            モニタリングデータ取得MenuItem.Click += new System.EventHandler(this.モニタリングデータ取得ToolStripMenuItem_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.操作ToolStripMenuItem,
            this.警報出力ToolStripMenuItem,
            this.履歴ToolStripMenuItem,
            this.管理ToolStripMenuItem,
            this.ヘルプToolStripMenuItem,
            this.スペースToolStripMenuItem,
            this.デバッグToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(1016, 26);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 操作ToolStripMenuItem
            // 
            this.操作ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.一覧ToolStripMenuItem,
            this.収録データ収集DToolStripMenuItem,
            this.toolStripSeparator5,
            this.CSV出力ToolStripMenuItem,
            this.トレンドグラフToolStripMenuItem,
            this.toolStripSeparator2,
            this.収録データファイルの分割ToolStripMenuItem,
            this.収録データファイルの結合ToolStripMenuItem,
            this.データ転送ToolStripMenuItem,
            this.システムバックアップToolStripMenuItem,
            this.toolStripSeparator11,
            this.終了ToolStripMenuItem});
            this.操作ToolStripMenuItem.Name = "操作ToolStripMenuItem";
            this.操作ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Alt)));
            this.操作ToolStripMenuItem.Size = new System.Drawing.Size(63, 22);
            this.操作ToolStripMenuItem.Text = "操作(&O)";
            this.操作ToolStripMenuItem.DropDownClosed += new System.EventHandler(this.操作ToolStripMenuItem_DropDownClosed);
            this.操作ToolStripMenuItem.DropDownOpened += new System.EventHandler(this.操作ToolStripMenuItem_DropDownOpened);
            // 
            // 一覧ToolStripMenuItem
            // 
            this.一覧ToolStripMenuItem.Name = "一覧ToolStripMenuItem";
            this.一覧ToolStripMenuItem.ShowShortcutKeys = false;
            this.一覧ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.一覧ToolStripMenuItem.Text = "一覧(I)";
            this.一覧ToolStripMenuItem.Click += new System.EventHandler(this.一覧ToolStripMenuItem_Click);
            this.一覧ToolStripMenuItem.MouseEnter += new System.EventHandler(this.一覧ToolStripMenuItem_MouseEnter);
            this.一覧ToolStripMenuItem.MouseLeave += new System.EventHandler(this.一覧ToolStripMenuItem_MouseLeave);
            // 
            // 収録データ収集DToolStripMenuItem
            // 
            this.収録データ収集DToolStripMenuItem.Name = "収録データ収集DToolStripMenuItem";
            this.収録データ収集DToolStripMenuItem.ShowShortcutKeys = false;
            this.収録データ収集DToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.収録データ収集DToolStripMenuItem.Text = "収録データ収集(D)";
            this.収録データ収集DToolStripMenuItem.Click += new System.EventHandler(this.収録データ収集ToolStripMenuItem_Click);
            this.収録データ収集DToolStripMenuItem.MouseEnter += new System.EventHandler(this.データ収集ToolStripMenuItem_MouseEnter);
            this.収録データ収集DToolStripMenuItem.MouseLeave += new System.EventHandler(this.データ収集ToolStripMenuItem_MouseLeave);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(226, 6);
            // 
            // CSV出力ToolStripMenuItem
            // 
            this.CSV出力ToolStripMenuItem.Name = "CSV出力ToolStripMenuItem";
            this.CSV出力ToolStripMenuItem.ShowShortcutKeys = false;
            this.CSV出力ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.CSV出力ToolStripMenuItem.Text = "CSV出力(C)";
            this.CSV出力ToolStripMenuItem.Click += new System.EventHandler(this.CSVコピー出力ToolStripMenuItem_Click);
            this.CSV出力ToolStripMenuItem.MouseEnter += new System.EventHandler(this.CSV出力ToolStripMenuItem_MouseEnter);
            this.CSV出力ToolStripMenuItem.MouseLeave += new System.EventHandler(this.CSV出力ToolStripMenuItem_MouseLeave);
            // 
            // トレンドグラフToolStripMenuItem
            // 
            this.トレンドグラフToolStripMenuItem.Name = "トレンドグラフToolStripMenuItem";
            this.トレンドグラフToolStripMenuItem.ShowShortcutKeys = false;
            this.トレンドグラフToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.トレンドグラフToolStripMenuItem.Text = "トレンドグラフ(G)";
            this.トレンドグラフToolStripMenuItem.Click += new System.EventHandler(this.トレンドグラフToolStripMenuItem_Click);
            this.トレンドグラフToolStripMenuItem.MouseEnter += new System.EventHandler(this.トレンドグラフToolStripMenuItem_MouseEnter);
            this.トレンドグラフToolStripMenuItem.MouseLeave += new System.EventHandler(this.トレンドグラフToolStripMenuItem_MouseLeave);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(226, 6);
            // 
            // 収録データファイルの分割ToolStripMenuItem
            // 
            this.収録データファイルの分割ToolStripMenuItem.Name = "収録データファイルの分割ToolStripMenuItem";
            this.収録データファイルの分割ToolStripMenuItem.ShowShortcutKeys = false;
            this.収録データファイルの分割ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.収録データファイルの分割ToolStripMenuItem.Text = "収録データファイルの分割(E)";
            this.収録データファイルの分割ToolStripMenuItem.Click += new System.EventHandler(this.収録データファイルの分割ToolStripMenuItem_Click);
            this.収録データファイルの分割ToolStripMenuItem.MouseEnter += new System.EventHandler(this.収録データファイルの分割ToolStripMenuItem_MouseEnter);
            this.収録データファイルの分割ToolStripMenuItem.MouseLeave += new System.EventHandler(this.収録データファイルの分割ToolStripMenuItem_MouseLeave);
            // 
            // 収録データファイルの結合ToolStripMenuItem
            // 
            this.収録データファイルの結合ToolStripMenuItem.Name = "収録データファイルの結合ToolStripMenuItem";
            this.収録データファイルの結合ToolStripMenuItem.ShowShortcutKeys = false;
            this.収録データファイルの結合ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.収録データファイルの結合ToolStripMenuItem.Text = "収録データファイルの結合(P)";
            this.収録データファイルの結合ToolStripMenuItem.Click += new System.EventHandler(this.収録データファイルの結合IToolStripMenuItem_Click);
            this.収録データファイルの結合ToolStripMenuItem.MouseEnter += new System.EventHandler(this.収録データファイルの結合ToolStripMenuItem_MouseEnter);
            this.収録データファイルの結合ToolStripMenuItem.MouseLeave += new System.EventHandler(this.収録データファイルの結合ToolStripMenuItem_MouseLeave);
            // 
            // データ転送ToolStripMenuItem
            // 
            this.データ転送ToolStripMenuItem.Name = "データ転送ToolStripMenuItem";
            this.データ転送ToolStripMenuItem.ShowShortcutKeys = false;
            this.データ転送ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.データ転送ToolStripMenuItem.Text = "データ転送(Y)";
            this.データ転送ToolStripMenuItem.Click += new System.EventHandler(this.データ転送ToolStripMenuItem_Click);
            this.データ転送ToolStripMenuItem.MouseEnter += new System.EventHandler(this.データ転送ToolStripMenuItem_MouseEnter);
            this.データ転送ToolStripMenuItem.MouseLeave += new System.EventHandler(this.データ転送ToolStripMenuItem_MouseLeave);
            // 
            // システムバックアップToolStripMenuItem
            // 
            this.システムバックアップToolStripMenuItem.Name = "システムバックアップToolStripMenuItem";
            this.システムバックアップToolStripMenuItem.ShowShortcutKeys = false;
            this.システムバックアップToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.システムバックアップToolStripMenuItem.Text = "システムバックアップ(B)";
            this.システムバックアップToolStripMenuItem.Click += new System.EventHandler(this.システムバックアップToolStripMenuItem_Click);
            this.システムバックアップToolStripMenuItem.MouseEnter += new System.EventHandler(this.システムバックアップToolStripMenuItem_MouseEnter);
            this.システムバックアップToolStripMenuItem.MouseLeave += new System.EventHandler(this.システムバックアップToolStripMenuItem_MouseLeave);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(226, 6);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.ShowShortcutKeys = false;
            this.終了ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.終了ToolStripMenuItem.Text = "終了(&X)";
            this.終了ToolStripMenuItem.Click += new System.EventHandler(this.終了ToolStripMenuItem_Click);
            this.終了ToolStripMenuItem.MouseEnter += new System.EventHandler(this.終了ToolStripMenuItem_MouseEnter);
            this.終了ToolStripMenuItem.MouseLeave += new System.EventHandler(this.終了ToolStripMenuItem_MouseLeave);
            // 
            // 警報出力ToolStripMenuItem
            // 
            this.警報出力ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.警報監視ToolStripMenuItem,
            this.受信器接点警報クリアToolStripMenuItem});
            this.警報出力ToolStripMenuItem.Name = "警報出力ToolStripMenuItem";
            this.警報出力ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.K | System.Windows.Forms.Keys.Alt)));
            this.警報出力ToolStripMenuItem.ShowShortcutKeys = false;
            this.警報出力ToolStripMenuItem.Size = new System.Drawing.Size(86, 22);
            this.警報出力ToolStripMenuItem.Text = "警報出力(&K)";
            this.警報出力ToolStripMenuItem.DropDownClosed += new System.EventHandler(this.警報出力ToolStripMenuItem_DropDownClosed);
            this.警報出力ToolStripMenuItem.DropDownOpened += new System.EventHandler(this.警報出力ToolStripMenuItem_DropDownOpened);
            // 
            // 警報監視ToolStripMenuItem
            // 
            this.警報監視ToolStripMenuItem.Name = "警報監視ToolStripMenuItem";
            this.警報監視ToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.警報監視ToolStripMenuItem.Text = "警報監視開始";
            this.警報監視ToolStripMenuItem.Click += new System.EventHandler(this.警報監視ToolStripMenuItem_Click);
            this.警報監視ToolStripMenuItem.MouseEnter += new System.EventHandler(this.警報監視ToolStripMenuItem_MouseEnter);
            this.警報監視ToolStripMenuItem.MouseLeave += new System.EventHandler(this.警報監視ToolStripMenuItem_MouseLeave);
            // 
            // 受信器接点警報クリアToolStripMenuItem
            // 
            this.受信器接点警報クリアToolStripMenuItem.Enabled = false;
            this.受信器接点警報クリアToolStripMenuItem.Name = "受信器接点警報クリアToolStripMenuItem";
            this.受信器接点警報クリアToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.受信器接点警報クリアToolStripMenuItem.Text = "受信器接点警報クリア";
            this.受信器接点警報クリアToolStripMenuItem.Click += new System.EventHandler(this.警報出力クリアToolStripMenuItem_Click);
            this.受信器接点警報クリアToolStripMenuItem.MouseEnter += new System.EventHandler(this.警報解除ToolStripMenuItem_MouseEnter);
            this.受信器接点警報クリアToolStripMenuItem.MouseLeave += new System.EventHandler(this.警報解除ToolStripMenuItem_MouseLeave);
            // 
            // 履歴ToolStripMenuItem
            // 
            this.履歴ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.操作履歴ToolStripMenuItem,
            this.警報履歴ToolStripMenuItem});
            this.履歴ToolStripMenuItem.Name = "履歴ToolStripMenuItem";
            this.履歴ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
            this.履歴ToolStripMenuItem.ShowShortcutKeys = false;
            this.履歴ToolStripMenuItem.Size = new System.Drawing.Size(62, 22);
            this.履歴ToolStripMenuItem.Text = "履歴(&S)";
            this.履歴ToolStripMenuItem.DropDownClosed += new System.EventHandler(this.履歴ToolStripMenuItem_DropDownClosed);
            this.履歴ToolStripMenuItem.DropDownOpened += new System.EventHandler(this.履歴ToolStripMenuItem_DropDownOpened);
            // 
            // 操作履歴ToolStripMenuItem
            // 
            this.操作履歴ToolStripMenuItem.Name = "操作履歴ToolStripMenuItem";
            this.操作履歴ToolStripMenuItem.ShowShortcutKeys = false;
            this.操作履歴ToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.操作履歴ToolStripMenuItem.Text = "操作履歴(O)";
            this.操作履歴ToolStripMenuItem.Click += new System.EventHandler(this.操作履歴ToolStripMenuItem_Click);
            this.操作履歴ToolStripMenuItem.MouseEnter += new System.EventHandler(this.操作履歴ToolStripMenuItem_MouseEnter);
            this.操作履歴ToolStripMenuItem.MouseLeave += new System.EventHandler(this.操作履歴ToolStripMenuItem_MouseLeave);
            // 
            // 警報履歴ToolStripMenuItem
            // 
            this.警報履歴ToolStripMenuItem.Name = "警報履歴ToolStripMenuItem";
            this.警報履歴ToolStripMenuItem.ShowShortcutKeys = false;
            this.警報履歴ToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.警報履歴ToolStripMenuItem.Text = "警報履歴(A)";
            this.警報履歴ToolStripMenuItem.Click += new System.EventHandler(this.警報履歴ToolStripMenuItem_Click);
            this.警報履歴ToolStripMenuItem.MouseEnter += new System.EventHandler(this.警報履歴ToolStripMenuItem_MouseEnter);
            this.警報履歴ToolStripMenuItem.MouseLeave += new System.EventHandler(this.警報履歴ToolStripMenuItem_MouseLeave);
            // 
            // 管理ToolStripMenuItem
            // 
            this.管理ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ログインアウトToolStripMenuItem,
            this.toolStripSeparator4,
            this.パスワード変更PToolStripMenuItem});
            this.管理ToolStripMenuItem.Name = "管理ToolStripMenuItem";
            this.管理ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Alt)));
            this.管理ToolStripMenuItem.ShowShortcutKeys = false;
            this.管理ToolStripMenuItem.Size = new System.Drawing.Size(CH1DOWN, 22);
            this.管理ToolStripMenuItem.Text = "管理(&M)";
            this.管理ToolStripMenuItem.DropDownClosed += new System.EventHandler(this.管理ToolStripMenuItem_DropDownClosed);
            this.管理ToolStripMenuItem.DropDownOpened += new System.EventHandler(this.管理ToolStripMenuItem_DropDownOpened);
            // 
            // ログインアウトToolStripMenuItem
            // 
            this.ログインアウトToolStripMenuItem.Name = "ログインアウトToolStripMenuItem";
            this.ログインアウトToolStripMenuItem.ShowShortcutKeys = false;
            this.ログインアウトToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.ログインアウトToolStripMenuItem.Text = "ログアウト(L)";
            this.ログインアウトToolStripMenuItem.Click += new System.EventHandler(this.ログインアウトToolStripMenuItem_Click);
            this.ログインアウトToolStripMenuItem.MouseEnter += new System.EventHandler(this.ログインアウトToolStripMenuItem_MouseEnter);
            this.ログインアウトToolStripMenuItem.MouseLeave += new System.EventHandler(this.ログインアウトToolStripMenuItem_MouseLeave);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(166, 6);
            // 
            // パスワード変更PToolStripMenuItem
            // 
            this.パスワード変更PToolStripMenuItem.Name = "パスワード変更PToolStripMenuItem";
            this.パスワード変更PToolStripMenuItem.ShowShortcutKeys = false;
            this.パスワード変更PToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.パスワード変更PToolStripMenuItem.Text = "パスワード変更(P)";
            this.パスワード変更PToolStripMenuItem.Click += new System.EventHandler(this.パスワード変更PToolStripMenuItem_Click);
            this.パスワード変更PToolStripMenuItem.MouseEnter += new System.EventHandler(this.パスワード変更PToolStripMenuItem_MouseEnter);
            this.パスワード変更PToolStripMenuItem.MouseLeave += new System.EventHandler(this.パスワード変更PToolStripMenuItem_MouseLeave);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.取扱い説明書の表示ToolStripMenuItem,
            this.toolStripSeparator10,
            this.バージョン情報ToolStripMenuItem});
            this.ヘルプToolStripMenuItem.Name = "ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Alt)));
            this.ヘルプToolStripMenuItem.ShowShortcutKeys = false;
            this.ヘルプToolStripMenuItem.Size = new System.Drawing.Size(75, 22);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ(&H)";
            this.ヘルプToolStripMenuItem.DropDownClosed += new System.EventHandler(this.ヘルプToolStripMenuItem_DropDownClosed);
            this.ヘルプToolStripMenuItem.DropDownOpened += new System.EventHandler(this.ヘルプToolStripMenuItem_DropDownOpened);
            // 
            // 取扱い説明書の表示ToolStripMenuItem
            // 
            this.取扱い説明書の表示ToolStripMenuItem.Name = "取扱い説明書の表示ToolStripMenuItem";
            this.取扱い説明書の表示ToolStripMenuItem.ShowShortcutKeys = false;
            this.取扱い説明書の表示ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.取扱い説明書の表示ToolStripMenuItem.Text = "取扱い説明書の表示(H)";
            this.取扱い説明書の表示ToolStripMenuItem.Click += new System.EventHandler(this.取扱い説明書の表示ToolStripMenuItem_Click);
            this.取扱い説明書の表示ToolStripMenuItem.MouseEnter += new System.EventHandler(this.取扱い説明書の表示ToolStripMenuItem_MouseEnter);
            this.取扱い説明書の表示ToolStripMenuItem.MouseLeave += new System.EventHandler(this.取扱い説明書の表示ToolStripMenuItem_MouseLeave);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(192, 6);
            // 
            // バージョン情報ToolStripMenuItem
            // 
            this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
            this.バージョン情報ToolStripMenuItem.ShowShortcutKeys = false;
            this.バージョン情報ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.バージョン情報ToolStripMenuItem.Text = "バージョン情報(Z)";
            this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報ToolStripMenuItem_Click);
            this.バージョン情報ToolStripMenuItem.MouseEnter += new System.EventHandler(this.バージョン情報ToolStripMenuItem_MouseEnter);
            this.バージョン情報ToolStripMenuItem.MouseLeave += new System.EventHandler(this.バージョン情報ToolStripMenuItem_MouseLeave);
            // 
            // スペースToolStripMenuItem
            // 
            this.スペースToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.スペースToolStripMenuItem.Enabled = false;
            this.スペースToolStripMenuItem.Name = "スペースToolStripMenuItem";
            this.スペースToolStripMenuItem.Size = new System.Drawing.Size(464, 22);
            this.スペースToolStripMenuItem.Text = "\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000";
            // 
            // デバッグToolStripMenuItem
            // 
            this.デバッグToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Modbus出力ToolStripMenuItem,
            モニタリングデータ取得MenuItem,
            this.送信器手動登録ToolStripMenuItem,
            this.受信器モニタリングログToolStripMenuItem,
            this.受信器時計読み書きToolStripMenuItem,
            this.警報データToolStripMenuItem,
            this.収録データテキストToolStripMenuItem,
            this.通信トリガ監視ToolStripMenuItem,
            this.toolStripSeparator3,
            this.強制タイムアウトToolStripMenuItem,
            this.リセットToolStripMenuItem,
            this.テストToolStripMenuItem,
            this.toolStripSeparator9,
            this.テストメールToolStripMenuItem,
            this.SQLServerDb手動保存ToolStripMenuItem,
            this.dBを復元してソフトを閉じるToolStripMenuItem,
            this.履歴一括追加ToolStripMenuItem});
            this.デバッグToolStripMenuItem.Name = "デバッグToolStripMenuItem";
            this.デバッグToolStripMenuItem.Size = new System.Drawing.Size(68, 22);
            this.デバッグToolStripMenuItem.Text = "デバッグ";
            // 
            // Modbus出力ToolStripMenuItem
            // 
            this.Modbus出力ToolStripMenuItem.Name = "Modbus出力ToolStripMenuItem";
            this.Modbus出力ToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.Modbus出力ToolStripMenuItem.Text = "Modbus出力";
            this.Modbus出力ToolStripMenuItem.Click += new System.EventHandler(this.Modbus出力ToolStripMenuItem_Click);
            // 
            // 送信器手動登録ToolStripMenuItem
            // 
            this.送信器手動登録ToolStripMenuItem.Name = "送信器手動登録ToolStripMenuItem";
            this.送信器手動登録ToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.送信器手動登録ToolStripMenuItem.Text = "送信器手動登録";
            this.送信器手動登録ToolStripMenuItem.Click += new System.EventHandler(this.送信器手動登録ToolStripMenuItem_Click);
            // 
            // 受信器モニタリングログToolStripMenuItem
            // 
            this.受信器モニタリングログToolStripMenuItem.Name = "受信器モニタリングログToolStripMenuItem";
            this.受信器モニタリングログToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.受信器モニタリングログToolStripMenuItem.Text = "受信器モニタリングログ";
            this.受信器モニタリングログToolStripMenuItem.Click += new System.EventHandler(this.受信器モニタリングログToolStripMenuItem_Click);
            // 
            // 受信器時計読み書きToolStripMenuItem
            // 
            this.受信器時計読み書きToolStripMenuItem.Name = "受信器時計読み書きToolStripMenuItem";
            this.受信器時計読み書きToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.受信器時計読み書きToolStripMenuItem.Text = "受信器バージョン 時計";
            this.受信器時計読み書きToolStripMenuItem.Click += new System.EventHandler(this.受信器時計読み書きToolStripMenuItem_Click);
            // 
            // 警報データToolStripMenuItem
            // 
            this.警報データToolStripMenuItem.Name = "警報データToolStripMenuItem";
            this.警報データToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.警報データToolStripMenuItem.Text = "警報データテキスト";
            this.警報データToolStripMenuItem.Click += new System.EventHandler(this.警報データテキストToolStripMenuItem_Click);
            // 
            // 収録データテキストToolStripMenuItem
            // 
            this.収録データテキストToolStripMenuItem.Name = "収録データテキストToolStripMenuItem";
            this.収録データテキストToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.収録データテキストToolStripMenuItem.Text = "収録データテキスト";
            this.収録データテキストToolStripMenuItem.Click += new System.EventHandler(this.収録データテキストToolStripMenuItem_Click);
            // 
            // 通信トリガ監視ToolStripMenuItem
            // 
            this.通信トリガ監視ToolStripMenuItem.Name = "通信トリガ監視ToolStripMenuItem";
            this.通信トリガ監視ToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.通信トリガ監視ToolStripMenuItem.Text = "通信トリガ監視";
            this.通信トリガ監視ToolStripMenuItem.Click += new System.EventHandler(this.通信トリガ監視ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(234, 6);
            // 
            // 強制タイムアウトToolStripMenuItem
            // 
            this.強制タイムアウトToolStripMenuItem.Name = "強制タイムアウトToolStripMenuItem";
            this.強制タイムアウトToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.強制タイムアウトToolStripMenuItem.Text = "強制タイムアウト実施";
            this.強制タイムアウトToolStripMenuItem.Click += new System.EventHandler(this.強制タイムアウトToolStripMenuItem_Click);
            // 
            // リセットToolStripMenuItem
            // 
            this.リセットToolStripMenuItem.Name = "リセットToolStripMenuItem";
            this.リセットToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.リセットToolStripMenuItem.Text = "リセット";
            this.リセットToolStripMenuItem.Click += new System.EventHandler(this.リセットToolStripMenuItem_Click);
            // 
            // テストToolStripMenuItem
            // 
            this.テストToolStripMenuItem.Name = "テストToolStripMenuItem";
            this.テストToolStripMenuItem.ShowShortcutKeys = false;
            this.テストToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.テストToolStripMenuItem.Text = "テスト";
            this.テストToolStripMenuItem.Click += new System.EventHandler(this.テストToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(234, 6);
            // 
            // テストメールToolStripMenuItem
            // 
            this.テストメールToolStripMenuItem.Name = "テストメールToolStripMenuItem";
            this.テストメールToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.テストメールToolStripMenuItem.Text = "テストメール連続送信";
            this.テストメールToolStripMenuItem.Click += new System.EventHandler(this.テストメールToolStripMenuItem_Click);
            // 
            // SQLServerDb手動保存ToolStripMenuItem
            // 
            this.SQLServerDb手動保存ToolStripMenuItem.Name = "SQLServerDb手動保存ToolStripMenuItem";
            this.SQLServerDb手動保存ToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.SQLServerDb手動保存ToolStripMenuItem.Text = "SQLServerDb手動保存";
            this.SQLServerDb手動保存ToolStripMenuItem.Click += new System.EventHandler(this.SQLServerDb手動保存ToolStripMenuItem_Click);
            // 
            // dBを復元してソフトを閉じるToolStripMenuItem
            // 
            this.dBを復元してソフトを閉じるToolStripMenuItem.Name = "dBを復元してソフトを閉じるToolStripMenuItem";
            this.dBを復元してソフトを閉じるToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.dBを復元してソフトを閉じるToolStripMenuItem.Text = "DBを復元してソフトを閉じる";
            this.dBを復元してソフトを閉じるToolStripMenuItem.Click += new System.EventHandler(this.dBを復元してソフトを閉じるToolStripMenuItem_Click);
            // 
            // 履歴一括追加ToolStripMenuItem
            // 
            this.履歴一括追加ToolStripMenuItem.Name = "履歴一括追加ToolStripMenuItem";
            this.履歴一括追加ToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.履歴一括追加ToolStripMenuItem.Text = "履歴一括追加";
            this.履歴一括追加ToolStripMenuItem.Click += new System.EventHandler(this.履歴一括追加ToolStripMenuItem_Click);
            // 
            // btnWarning
            // 
            this.btnWarning.BackColor = System.Drawing.Color.Bisque;
            this.btnWarning.Blink = false;
            this.btnWarning.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnWarning.FlushColor = System.Drawing.Color.Tomato;
            this.btnWarning.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWarning.ForeColor = System.Drawing.Color.Black;
            this.btnWarning.Interval = 1000;
            this.btnWarning.Location = new System.Drawing.Point(441, 6);
            this.btnWarning.Name = "btnWarning";
            this.btnWarning.OffColor = System.Drawing.Color.DarkGray;
            this.btnWarning.Size = new System.Drawing.Size(142, 40);
            this.btnWarning.TabIndex = 28;
            this.btnWarning.Text = "警報監視停止中";
            this.btnWarning.TextColor = System.Drawing.Color.Black;
            this.btnWarning.TextOffColor = System.Drawing.Color.White;
            this.btnWarning.UseVisualStyleBackColor = false;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 7000;
            this.toolTip1.InitialDelay = 300;
            this.toolTip1.ReshowDelay = 100;
            // 
            // treeNetwork
            // 
            this.treeNetwork.AllowDrop = true;
            this.treeNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeNetwork.BackColor = System.Drawing.Color.LightSkyBlue;
            this.treeNetwork.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeNetwork.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeNetwork.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.treeNetwork.ForeColor = System.Drawing.SystemColors.WindowText;
            this.treeNetwork.Indent = 42;
            this.treeNetwork.ItemHeight = 50;
            this.treeNetwork.Location = new System.Drawing.Point(144, 52);
            this.treeNetwork.Name = "treeNetwork";
            this.treeNetwork.Size = new System.Drawing.Size(872, 628);
            this.treeNetwork.TabIndex = 1;
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "icon_PC.ico");
            this.imgList.Images.SetKeyName(1, "icon_親.ico");
            this.imgList.Images.SetKeyName(2, "icon_子.ico");
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.無線経路ツリーToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 26);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip2.Size = new System.Drawing.Size(1016, 26);
            this.menuStrip2.TabIndex = 4;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // 無線経路ツリーToolStripMenuItem
            // 
            this.無線経路ツリーToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.保存ToolStripMenuItem,
            this.元に戻すToolStripMenuItem,
            this.送信器登録NToolStripMenuItem});
            this.無線経路ツリーToolStripMenuItem.Name = "無線経路ツリーToolStripMenuItem";
            this.無線経路ツリーToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Alt)));
            this.無線経路ツリーToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.無線経路ツリーToolStripMenuItem.Text = "無線経路ツリー(&T)";
            this.無線経路ツリーToolStripMenuItem.DropDownOpened += new System.EventHandler(this.無線経路ツリーToolStripMenuItem_DropDownOpened);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Enabled = false;
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.保存ToolStripMenuItem.Text = "保存(&S)";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            this.保存ToolStripMenuItem.MouseEnter += new System.EventHandler(this.保存ToolStripMenuItem_MouseEnter);
            this.保存ToolStripMenuItem.MouseLeave += new System.EventHandler(this.保存ToolStripMenuItem_MouseLeave);
            // 
            // 元に戻すToolStripMenuItem
            // 
            this.元に戻すToolStripMenuItem.Enabled = false;
            this.元に戻すToolStripMenuItem.Name = "元に戻すToolStripMenuItem";
            this.元に戻すToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.元に戻すToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.元に戻すToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.元に戻すToolStripMenuItem.Text = "元に戻す(&Z)";
            this.元に戻すToolStripMenuItem.Click += new System.EventHandler(this.元に戻すToolStripMenuItem_Click);
            this.元に戻すToolStripMenuItem.MouseEnter += new System.EventHandler(this.元に戻すToolStripMenuItem_MouseEnter);
            this.元に戻すToolStripMenuItem.MouseLeave += new System.EventHandler(this.元に戻すToolStripMenuItem_MouseLeave);
            // 
            // 送信器登録NToolStripMenuItem
            // 
            this.送信器登録NToolStripMenuItem.Name = "送信器登録NToolStripMenuItem";
            this.送信器登録NToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.送信器登録NToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.送信器登録NToolStripMenuItem.Text = "送信器手動登録(&N)";
            this.送信器登録NToolStripMenuItem.Click += new System.EventHandler(this.送信器登録NToolStripMenuItem_Click);
            this.送信器登録NToolStripMenuItem.MouseEnter += new System.EventHandler(this.送信器登録NToolStripMenuItem_MouseEnter);
            this.送信器登録NToolStripMenuItem.MouseLeave += new System.EventHandler(this.送信器登録NToolStripMenuItem_MouseLeave);
            // 
            // cmsPC
            // 
            this.cmsPC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PC設定ToolStripMenuItem});
            this.cmsPC.Name = "contextMenuStrip1";
            this.cmsPC.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmsPC.ShowImageMargin = false;
            this.cmsPC.Size = new System.Drawing.Size(191, 26);
            // 
            // PC設定ToolStripMenuItem
            // 
            this.PC設定ToolStripMenuItem.Name = "PC設定ToolStripMenuItem";
            this.PC設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control) 
            | System.Windows.Forms.Keys.P)));
            this.PC設定ToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.PC設定ToolStripMenuItem.Text = "PC設定(&P)";
            this.PC設定ToolStripMenuItem.Click += new System.EventHandler(this.PC設定ToolStripMenuItem_Click);
            // 
            // cmsTransmitterMenu
            // 
            this.cmsTransmitterMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.送信器設定ToolStripMenuItem,
            this.toolStripSeparator6,
            this.中継器に設定ToolStripMenuItem,
            this.toolStripSeparator7,
            this.追加ToolStripMenuItem,
            this.無線テスト通信ToolStripMenuItem1,
            this.切り取りToolStripMenuItem,
            this.貼り付けToolStripMenuItem,
            this.削除ToolStripMenuItem1});
            this.cmsTransmitterMenu.Name = "contextMenuStrip1";
            this.cmsTransmitterMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmsTransmitterMenu.ShowImageMargin = false;
            this.cmsTransmitterMenu.Size = new System.Drawing.Size(226, 170);
            this.cmsTransmitterMenu.Opened += new System.EventHandler(this.cmsTransmitterMenu_Opened);
            // 
            // 送信器設定ToolStripMenuItem
            // 
            this.送信器設定ToolStripMenuItem.Name = "送信器設定ToolStripMenuItem";
            this.送信器設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control) 
            | System.Windows.Forms.Keys.K)));
            this.送信器設定ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.送信器設定ToolStripMenuItem.Text = "送信器設定(&K)";
            this.送信器設定ToolStripMenuItem.Click += new System.EventHandler(this.送信器設定ToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(222, 6);
            // 
            // 中継器に設定ToolStripMenuItem
            // 
            this.中継器に設定ToolStripMenuItem.Name = "中継器に設定ToolStripMenuItem";
            this.中継器に設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control) 
            | System.Windows.Forms.Keys.T)));
            this.中継器に設定ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.中継器に設定ToolStripMenuItem.Text = "中継器に変更(&T)";
            this.中継器に設定ToolStripMenuItem.Click += new System.EventHandler(this.中継器に設定ToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(222, 6);
            // 
            // 追加ToolStripMenuItem
            // 
            this.追加ToolStripMenuItem.Name = "追加ToolStripMenuItem";
            this.追加ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.追加ToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.追加ToolStripMenuItem.Text = "追加(&A)";
            this.追加ToolStripMenuItem.Visible = false;
            // 
            // 無線テスト通信ToolStripMenuItem1
            // 
            this.無線テスト通信ToolStripMenuItem1.Enabled = false;
            this.無線テスト通信ToolStripMenuItem1.Name = "無線テスト通信ToolStripMenuItem1";
            this.無線テスト通信ToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.無線テスト通信ToolStripMenuItem1.Size = new System.Drawing.Size(225, 22);
            this.無線テスト通信ToolStripMenuItem1.Text = "無線テスト通信";
            this.無線テスト通信ToolStripMenuItem1.Click += new System.EventHandler(this.無線テスト通信ToolStripMenuItem1_Click);
            // 
            // 切り取りToolStripMenuItem
            // 
            this.切り取りToolStripMenuItem.Name = "切り取りToolStripMenuItem";
            this.切り取りToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.切り取りToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.切り取りToolStripMenuItem.Text = "切り取り(&T)";
            this.切り取りToolStripMenuItem.Visible = false;
            // 
            // 貼り付けToolStripMenuItem
            // 
            this.貼り付けToolStripMenuItem.Name = "貼り付けToolStripMenuItem";
            this.貼り付けToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.貼り付けToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.貼り付けToolStripMenuItem.Text = "貼り付け(&P)";
            this.貼り付けToolStripMenuItem.Visible = false;
            // 
            // 削除ToolStripMenuItem1
            // 
            this.削除ToolStripMenuItem1.Name = "削除ToolStripMenuItem1";
            this.削除ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.削除ToolStripMenuItem1.Size = new System.Drawing.Size(225, 22);
            this.削除ToolStripMenuItem1.Text = "削除(&D)";
            this.削除ToolStripMenuItem1.Click += new System.EventHandler(this.削除ToolStripMenuItem_Click);
            // 
            // cmsReceiverMenu
            // 
            this.cmsReceiverMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.受信器設定ToolStripMenuItem,
            this.toolStripSeparator8,
            this.追加toolStripMenuItem1,
            this.貼り付けPToolStripMenuItem,
            this.toolStripMenuItem2});
            this.cmsReceiverMenu.Name = "contextMenuStrip1";
            this.cmsReceiverMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmsReceiverMenu.ShowImageMargin = false;
            this.cmsReceiverMenu.Size = new System.Drawing.Size(216, 98);
            // 
            // 受信器設定ToolStripMenuItem
            // 
            this.受信器設定ToolStripMenuItem.Name = "受信器設定ToolStripMenuItem";
            this.受信器設定ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control) 
            | System.Windows.Forms.Keys.O)));
            this.受信器設定ToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.受信器設定ToolStripMenuItem.Text = "受信器設定(&O)";
            this.受信器設定ToolStripMenuItem.Click += new System.EventHandler(this.受信器設定ToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(212, 6);
            this.toolStripSeparator8.Visible = false;
            // 
            // 追加toolStripMenuItem1
            // 
            this.追加toolStripMenuItem1.Name = "追加toolStripMenuItem1";
            this.追加toolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.追加toolStripMenuItem1.Size = new System.Drawing.Size(215, 22);
            this.追加toolStripMenuItem1.Text = "追加(&A)";
            this.追加toolStripMenuItem1.Visible = false;
            // 
            // 貼り付けPToolStripMenuItem
            // 
            this.貼り付けPToolStripMenuItem.Name = "貼り付けPToolStripMenuItem";
            this.貼り付けPToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.貼り付けPToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.貼り付けPToolStripMenuItem.Text = "貼り付け(&P)";
            this.貼り付けPToolStripMenuItem.Visible = false;
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(215, 22);
            this.toolStripMenuItem2.Text = "削除(&D)";
            this.toolStripMenuItem2.Visible = false;
            // 
            // cmsList
            // 
            this.cmsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.削除ToolStripMenuItem2});
            this.cmsList.Name = "contextMenuStrip1";
            this.cmsList.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmsList.ShowImageMargin = false;
            this.cmsList.Size = new System.Drawing.Size(122, 26);
            this.cmsList.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmsList_Closed);
            this.cmsList.Opened += new System.EventHandler(this.cmsList_Opened);
            // 
            // 削除ToolStripMenuItem2
            // 
            this.削除ToolStripMenuItem2.Name = "削除ToolStripMenuItem2";
            this.削除ToolStripMenuItem2.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.削除ToolStripMenuItem2.Size = new System.Drawing.Size(121, 22);
            this.削除ToolStripMenuItem2.Text = "削除(&D)";
            this.削除ToolStripMenuItem2.Click += new System.EventHandler(this.削除ToolStripMenuItem2_Click);
            // 
            // lstRooting
            // 
            this.lstRooting.AllowDrop = true;
            this.lstRooting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstRooting.BackColor = System.Drawing.Color.AntiqueWhite;
            this.lstRooting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstRooting.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstRooting.LargeImageList = this.imgList;
            this.lstRooting.Location = new System.Drawing.Point(0, 52);
            this.lstRooting.MultiSelect = false;
            this.lstRooting.Name = "lstRooting";
            this.lstRooting.Size = new System.Drawing.Size(144, 628);
            this.lstRooting.TabIndex = 2;
            this.lstRooting.UseCompatibleStateImageBehavior = false;
            this.lstRooting.View = System.Windows.Forms.View.List;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statuslabel1,
            this.statuslabel2,
            this.statuslabel3,
            this.statuslabel4});
            this.statusStrip1.Location = new System.Drawing.Point(0, 680);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1016, 22);
            this.statusStrip1.TabIndex = 41;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statuslabel1
            // 
            this.statuslabel1.AutoSize = false;
            this.statuslabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statuslabel1.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.statuslabel1.Name = "statuslabel1";
            this.statuslabel1.Size = new System.Drawing.Size(350, 17);
            this.statuslabel1.Text = "メッセージ1";
            this.statuslabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statuslabel2
            // 
            this.statuslabel2.Name = "statuslabel2";
            this.statuslabel2.Size = new System.Drawing.Size(56, 17);
            this.statuslabel2.Text = "メッセージ2";
            this.statuslabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statuslabel3
            // 
            this.statuslabel3.Name = "statuslabel3";
            this.statuslabel3.Size = new System.Drawing.Size(56, 17);
            this.statuslabel3.Text = "メッセージ3";
            // 
            // statuslabel4
            // 
            this.statuslabel4.Name = "statuslabel4";
            this.statuslabel4.Size = new System.Drawing.Size(56, 17);
            this.statuslabel4.Text = "メッセージ4";
            // 
            // lblTimeOut
            // 
            this.lblTimeOut.AutoSize = true;
            this.lblTimeOut.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTimeOut.Location = new System.Drawing.Point(622, 30);
            this.lblTimeOut.Name = "lblTimeOut";
            this.lblTimeOut.Size = new System.Drawing.Size(103, 12);
            this.lblTimeOut.TabIndex = 42;
            this.lblTimeOut.Text = "無操作経過時間：";
            this.lblTimeOut.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1016, 702);
            this.Controls.Add(this.lblTimeOut);
            this.Controls.Add(this.btnWarning);
            this.Controls.Add(this.menuStrip2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.treeNetwork);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.lstRooting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "frmMenu";
            this.Text = "ワイヤレスウォッチャ アプリケーションソフト";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMenu_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMenu_FormClosed);
            this.Load += new System.EventHandler(this.frmMenu_Load);
            this.Shown += new System.EventHandler(this.frmMenu_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.cmsPC.ResumeLayout(false);
            this.cmsTransmitterMenu.ResumeLayout(false);
            this.cmsReceiverMenu.ResumeLayout(false);
            this.cmsList.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
