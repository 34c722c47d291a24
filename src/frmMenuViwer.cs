/*
 * Main menu window of the viewer: it opens five kinds of child window, lets the user switch the
 * SQL Server instance, and keeps the list data current. On Load it checks the stored instance and
 * pulls setting and list data through SettingDataUpdate, which calls ItiranWatch to rebuild
 * m_data.Terminals. A thread-pool timer ticks every 100 ms and, while the list window is shown,
 * reruns ItiranWatch about once a minute and asks that window to redraw. Every child window gets
 * the same GlobalData object from the constructor, and CloseForm shuts them down before the
 * instance changes and when the app exits.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using DataBaseUtilityLI;
using AnalysisMD.ds;
using AnalysisMD.ds.dsLogDataTableAdapters;
using AnalysisMD.dsBind;
using AnalysisMD.dsBind.dsOpRecordTableAdapters;
using AnalysisMD.dsBind.dsAlarmTableAdapters;
using AnalysisMD.ctl;
using DebugLog;

namespace AnalysisMD
{
  public partial class frmMenuViwer : BaseForm
  {
    /// <summary>
    /// Shared application state handed in by the caller; ItiranWatch and SettingDataUpdate
    /// overwrite its Terminals, Group and PC tables in place, and each child window is given this
    /// same object.
    /// </summary>
    private GlobalData m_data;
    /// <summary>
    /// One field per child window. Load fills each with a hidden instance so that the Visible
    /// checks in the buttons, the timer and CloseForm never meet null, and a button click replaces
    /// it with a fresh instance.
    /// </summary>
    private frmItiran m_frmItiran;
    private frmCsvExport m_frmCSV;
    private frmGraph m_frmGraph;
    private frmOpSummary m_frmOpSummary;
    private frmArarmSummary m_frmAlarmSummary;
    /// <summary>
    /// Thread-pool timer created in Load and disposed in FormClosing; its callback runs off the UI
    /// thread.
    /// </summary>
    private System.Threading.Timer m_tmr;
    /// <summary>
    /// Counts 100 ms ticks; it is reset to 0 after each refresh and while the list window is
    /// hidden, so 600 ticks is about 60 seconds.
    /// </summary>
    private int m_timercount;
    /// <summary>
    /// True while a timed refresh is running, so a tick that arrives meanwhile does not start a
    /// second one.
    /// </summary>
    private bool m_iswatch;
    /// <summary>
    /// Appended to the window title; Load resets it to empty.
    /// </summary>
    private string m_strversion = string.Empty;

    /// <summary>
    /// InitializeComponent must run first because it creates the controls; the child windows and
    /// the timer are only set up in Load.
    /// </summary>
    public frmMenuViwer( GlobalData data )
    {
      InitializeComponent( );
      m_data = data;

    }
    private void frmMenuViwer_Load( object sender , EventArgs e )
    {
      //バージョン取得
      m_strversion = string.Empty;

      //一覧画面定義
      m_frmItiran = new frmItiran( );
      m_frmCSV = new frmCsvExport( );
      m_frmGraph = new frmGraph( );
      m_frmOpSummary = new frmOpSummary( );
      m_frmAlarmSummary = new frmArarmSummary( );

      string errmsg = string.Empty;

      // An empty string means success here and in every helper below; the server check comes
      // first, so settings are read only after the instance has answered.
      errmsg = InstanceCheck( );
      if ( errmsg == string.Empty )
      {
        //設定データ読込
        errmsg = SettingDataUpdate( );
      }
      // If SettingDataUpdate ran, its finally block has already re-enabled the buttons, so they
      // are turned off again here after any failure; the timer below is started either way.
      if ( errmsg != string.Empty )
      {
        BottunEnable( false );
        CloseForm( );
        MessageBox.Show( errmsg , "サーバーエラー" , MessageBoxButtons.OK , MessageBoxIcon.Exclamation );
      }

      //一定周期で親端末を一覧に表示
      System.Threading.TimerCallback cback = new System.Threading.TimerCallback( tmrMonitoring_Tick );
      // Due time 0 and period 100 ms: the first tick fires at once, and tmrMonitoring_Tick turns
      // the ticks into a refresh roughly every 60 seconds.
      m_tmr = new System.Threading.Timer( cback ,
                                          null ,  //タイマ処理に渡すオブジェクト
                                          0 ,     //待ち時間（ms)
                                          100 );  //インターバル（ms)

      m_timercount = 0;

      // The title is the instance name with "\MD8DATA" removed plus the version text, e.g.
      // "SRV01\MD8DATA" becomes "SRV01".
      this.Text = m_data.Instance.Replace( @"\MD8DATA" , "" ) + m_strversion;
    }

    private void frmMenuViwer_FormClosing( object sender , FormClosingEventArgs e )
    {
      // Asking first lets No cancel the close; only Yes closes the child windows and stops the
      // timer.
      DialogResult result = MessageBox.Show( this , "アプリケーションを終了してよろしいですか？" , "MD8ビューアー" ,
                                             MessageBoxButtons.YesNo , MessageBoxIcon.Question );
      if ( result == DialogResult.No )
      {
        e.Cancel = true;
      }
      else
      {
        // Errors while closing children or disposing the timer are logged and do not stop the
        // exit.
        try
        {
          CloseForm( );
          m_tmr.Dispose( );
        }
        catch ( Exception err )
        {
          m_debug.DebugLog( err );
        }
      }
    }

    private void 取扱い説明書の表示ToolStripMenuItem_Click( object sender , EventArgs e )
    {
      using ( System.Diagnostics.Process process = new System.Diagnostics.Process( ) )
      {
        // The manual is looked up as MD8ViewerApp.pdf in the current working directory, which need
        // not be the program's folder, and any failure to start it ends in the message below.
        String dir = System.Environment.CurrentDirectory;
        process.StartInfo.FileName = dir + @"/MD8ViewerApp.pdf";
        try
        {
          process.Start();
        }
        catch ( Exception  )
        {
          MessageBox.Show("取扱い説明書が開けません!\r\nファイルが既定の場所に存在しないか,\r\nAcrobatReaderのインストールが必要です。","MD8ビューアー",
                          MessageBoxButtons.OK,MessageBoxIcon.Information);
        }
      }
    }

    #region 60秒周期で最新のデータを一覧に表示

    /// <summary>
    /// Runs on a thread-pool thread every 100 ms. Only while the list window is visible and no
    /// refresh is running, once the counter passes 600, it reloads data with ItiranWatch and queues
    /// UpdateDateData on the list window's UI thread through BeginInvoke; while that window is
    /// hidden the counter is held at 0. The finally block increments the counter on every path, so
    /// after a reset it restarts from 1.
    /// </summary>
    private void tmrMonitoring_Tick( object StateObj )
    {
      try
      {
        if ( m_frmItiran.Visible )
        {
          // m_timercount > 600 needs 601 ticks, just over 60 s at 100 ms per tick.
          if ( !m_iswatch
            && m_timercount > 600 )
          {
            m_iswatch = true;

            string errmsg = ItiranWatch( );
            // On a load error the list window is not redrawn and the 60-second wait starts over.
            if ( errmsg != string.Empty )
            {
              m_iswatch = false;
              m_timercount = 0;
              return;
            }

            m_frmItiran.BeginInvoke( (MethodInvoker)delegate
            {
              this.m_frmItiran.UpdateDateData( true );
            } );
            // The flag is cleared as soon as the update is queued, not when the list window
            // finishes it.
            m_iswatch = false;
            m_timercount = 0;
          }
        }
        else
        {
          m_iswatch = false;
          m_timercount = 0;
        }
      }
      catch ( Exception err )
      {
          m_debug.DebugLog("tmrMonitoring_Tick",err);
      }
      finally
      {
        m_timercount++;
      }
    }
    
    #endregion

    #region メニュー一覧    

    /// <summary>
    /// サーバー選択
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void サーバー選択OToolStripMenuItem_Click( object sender , EventArgs e )
    {
      // The search dialog is seeded with the current instance; only an OK result switches instance
      // through ConnectSuccessSQLServer.
      frmSQLServerSearch frmSrv = new frmSQLServerSearch( );

      //前回設定値
      frmSrv.pInstanceName = m_data.Instance;

      frmSrv.ShowDialog( );
      if ( frmSrv.DialogResult != DialogResult.OK )
      {
        return;
      }

      //サーバー検索完了
      ConnectSuccessSQLServer( frmSrv.pInstanceName );
    }

    /// <summary>
    /// 終了
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void 終了XToolStripMenuItem_Click( object sender , EventArgs e )
    {
      this.Close( );
    }

    #endregion

    #region 機能選択ボタン

    private void btnItiran_Click( object sender , EventArgs e )
    {
      // An already open list window is brought forward and restored instead of opening a second
      // one.
      if ( m_frmItiran.Visible )
      {
        m_frmItiran.Focus( );
        m_frmItiran.WindowState = FormWindowState.Normal;
        return;
      }

      string errmsg = string.Empty;
      //データ取得
      errmsg = SettingDataUpdate( );
      if ( errmsg != string.Empty )
      {
        MessageBox.Show( "設定データがサーバーから取得できませんでした。\r\n" + errmsg
                           , "サーバーエラー" ,
                           MessageBoxButtons.OK , MessageBoxIcon.Exclamation );
        return;
      }

      // frmMenu is only constructed here, not shown; the child window receives it as p_MenuForm.
      frmMenu frm = new frmMenu( m_data ,1 , string.Empty );

      //一覧画面
      m_frmItiran = new frmItiran( );
      // A window taller than the screen's working area is shrunk to fit it.
      if ( m_frmItiran.Height > SystemInformation.WorkingArea.Height )
      {
        m_frmItiran.Height = SystemInformation.WorkingArea.Height;
      }
      m_frmItiran.IsAppMode = false;
      m_frmItiran.p_data = m_data;
      m_frmItiran.Text += "(MD8ビューアー)";
      m_frmItiran.p_MenuForm = frm;
      m_frmItiran.Show( );
    }

    /// <summary>
    /// 周期で確認データ（status="監視中")を取得する
    /// </summary>
    private string ItiranWatch( )
    {
      // Reads transmitters, then groups, then the list table, stopping at the first error message;
      // each result is copied into m_data before its error is checked. On success m_data.Terminals
      // is rebuilt with one node per list row.
      DataBaseData dbdata = new DataBaseData( );
      DataBaseOperations dbop = new DataBaseOperations( );
      string errmsg = string.Empty;

      //送信器データ取得
      dbdata.p_Instance = m_data.Instance;
      dbdata.p_pc = m_data.PC;
      dbop.GetTransmitterData( dbdata );
      errmsg = dbdata.p_strErrMsg;
      m_data.PC.TbTrn = dbdata.p_TbTrn;

      if ( errmsg != string.Empty )
      {
        return errmsg;
      }

      //グループデータ取得
      dbop.GetGroupData( dbdata );
      errmsg = dbdata.p_strErrMsg;
      m_data.Group = dbdata.p_Group;

      if ( errmsg != string.Empty )
      {
        return errmsg;
      }

      LogDataDb logdb = new LogDataDb( );
      dsLogData.一覧データDataTable FrameData = new dsLogData.一覧データDataTable( );
      logdb.InstanceName = m_data.Instance;
      logdb.DBTimeOut = m_data.PC.DBTimeOut;

      // 一覧テーブル存在チェック
      bool isTableochk = logdb.ItiranTableCheck( ref errmsg );
      if ( errmsg != string.Empty )
      {
        return errmsg;
      }
      if ( isTableochk == false )
      {
        //一覧データなし
        this.m_data.Terminals = new ExTreeNode[ 0 ];
        return string.Empty;
      }

      // The same DataBaseData object carries the empty table in and the filled table back out.
      dbdata.p_Itiran = FrameData;
      dbdata.p_pc = m_data.PC;

      //一覧データ取得
      dbop.ItiranReadDataBase( dbdata );
      FrameData = dbdata.p_Itiran;

      // Select with an empty filter returns every row sorted by 端末番号 ascending, so the nodes
      // follow terminal number order.
      dsLogData.一覧データRow[] aRow= 
              (dsLogData.一覧データRow[])FrameData.Select(string.Empty,"端末番号");

      //ツリービューノードの格納用
      ExTreeNode[] _Tree = new ExTreeNode[ aRow.Length ];

      for ( int i = 0 ; i < aRow.Length ; i++ )
      {
        _Tree[ i ] = new ExTreeNode( );

        //送信器の機種,IDの反映
        _Tree[ i ].Transmitter.ID = aRow[ i ].送信器ID;
        // Bits 16 to 23 of the transmitter ID give the model type, e.g. ID 0x00123456 gives 0x12.
        _Tree[ i ].Transmitter.Type = Convert.ToByte( ( aRow[ i ].送信器ID >> 16 ) & 0xff );

        //日時(recodingdateはnullが入るため、フォームの方で取得）
        _Tree[ i ].Monitor.EndDate = aRow[ i ].日付;
        // StartDate is copied only when the date's year is above 1, which excludes
        // DateTime.MinValue.
        if ( _Tree[ i ].Monitor.EndDate.Year > 1 )
        {
          _Tree[ i ].Monitor.StartDate = aRow[ i ].日付;
        }

        // The high nibble of 電波強度 is the displayed strength and the low nibble the raw one, and
        // values above 10 become -1; for 0x3F, DispDenpa is 3 and Denpa is 15, replaced by -1.
        _Tree[ i ].Info.DispDenpa =
          Convert.ToInt16( ( aRow[ i ].電波強度 >> 4 ) & 0xf );

        //電波強度は2～5
        if ( _Tree[ i ].Info.DispDenpa > 10 )
        {
          _Tree[ i ].Info.DispDenpa = -1;
        }

        _Tree[ i ].Info.Denpa =
          Convert.ToInt16( aRow[ i ].電波強度 & 0xf );

        //電波強度は2～5
        if ( _Tree[ i ].Info.Denpa > 10 )
        {
          _Tree[ i ].Info.Denpa = -1;
        }

        //電源状態
        _Tree[ i ].Info.IsACConn =
          Convert.ToBoolean( ( aRow[ i ].電池 >> 4 ) & 0xf );
        //電池レベル
        _Tree[ i ].Info.Battery =
          Convert.ToInt16( aRow[ i ].電池 & 0xf );

        _Tree[ i ].Transmitter.GroupNo = aRow[ i ].グループ;
        _Tree[ i ].Info.Recording = aRow[ i ].収録状態;

        // バージョン may be DB null, so it is checked by column name first; the typed accessor throws
        // on a null value.
        if ( aRow[ i ][ "バージョン" ] != DBNull.Value )
        {
          _Tree[ i ].Transmitter.Version = aRow[ i ].バージョン;
        }
        _Tree[ i ].Info.WarningTypeCH1 = aRow[ i ].CH1測定警報;
        _Tree[ i ].Info.WarningTypeCH2 = aRow[ i ].CH2測定警報;
        _Tree[ i ].Info.WarningAbnormal = aRow[ i ].機器異常警報;

        // A positive データ欠損警報 count marks the node as having lost log data and records that count.
        if ( aRow[ i ].データ欠損警報 > 0 )
        {
          _Tree[ i ].Transmitter.TotalFlag.LogDataElapsedNum = aRow[ i ].データ欠損警報;
          _Tree[ i ].Transmitter.TotalFlag.IsLossLogData = true;
        }

        // Any nonempty 機器異常警報 text flags the equipment as abnormal.
        if ( _Tree[ i ].Info.WarningAbnormal != string.Empty )
        {
          _Tree[ i ].Transmitter.TotalFlag.IsUnusualEquipment = true;
        }


        // Index 0 reads the CH1 columns and every other index the CH2 columns; each column is
        // copied only when it is not DB null, and a channel is Enabled only when its value is
        // present.
        CHData[] chdata = _Tree[ i ].Monitor.GetChs( );
        object chvalue = DBNull.Value;
        object chketa = DBNull.Value;
        object chunit = string.Empty;
        object totalvalue = DBNull.Value;

        for ( int j = 0 ; j < chdata.Length ; j++ )
        {
          chvalue = DBNull.Value;
          chunit = string.Empty;
          chketa = DBNull.Value;
          totalvalue = DBNull.Value;
          if ( j == 0 )
          {
            chvalue = aRow[ i ][ "CH1" ];
            chketa = aRow[ i ][ "CH1少数点位置" ];
            chunit = aRow[ i ][ "単位1" ];
            totalvalue = aRow[ i ][ "CH1積算データ" ];
          }
          else
          {
            chvalue = aRow[ i ][ "CH2" ];
            chketa = aRow[ i ][ "CH2少数点位置" ];
            chunit = aRow[ i ][ "単位2" ];
            totalvalue = aRow[ i ][ "CH2積算データ" ];
          }
          if ( chvalue != DBNull.Value )
          {
            chdata[ j ].NearValue = Convert.ToSingle( chvalue );
            chdata[ j ].Enabled = true;
          }
          if ( chketa != DBNull.Value )
          {
            chdata[ j ].Decimal = Convert.ToInt16( chketa );
          }
          if ( chunit != DBNull.Value )
          {
            chdata[ j ].Unit = chunit.ToString( );
          }
          if ( totalvalue != DBNull.Value )
          {
            chdata[ j ].AdditionValue = Convert.ToSingle( totalvalue );
          }
        }
      }

      // Terminals is replaced only after every row has been converted; errmsg is still empty at
      // this point.
      m_data.Terminals = _Tree;
      return errmsg;
    }

    private void btnCSV_Click( object sender , EventArgs e )
    {
      // Same pattern as the list button, except that frmMenu is built before the settings reload
      // and no height-independent mode flag is set.
      if ( m_frmCSV.Visible )
      {
        m_frmCSV.Focus( );
        m_frmCSV.WindowState = FormWindowState.Normal;
        return;
      }

      frmMenu frm = new frmMenu( m_data ,1 , string.Empty );

      string errmsg = string.Empty;
      //データ取得
      errmsg = SettingDataUpdate( );
      if ( errmsg != string.Empty )
      {
        MessageBox.Show( "設定データがサーバーから取得できませんでした。\r\n" + errmsg
                           , "サーバーエラー" ,
                           MessageBoxButtons.OK , MessageBoxIcon.Exclamation );
        return;
      }
      m_frmCSV = new frmCsvExport( );
      if ( m_frmCSV.Height > SystemInformation.WorkingArea.Height )
      {
        m_frmCSV.Height = SystemInformation.WorkingArea.Height;
      }
      m_frmCSV.p_data = m_data;
      m_frmCSV.Text += "(MD8ビューアー)";
      m_frmCSV.p_MenuForm = frm;
      m_frmCSV.Show( );
    }

    /// <summary>
    /// トレンドグラフボタン押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGraph_Click( object sender , EventArgs e )
    {
      // An open graph window is reused; otherwise settings are reloaded and a new one opens,
      // without the height clamp the list and CSV windows get.
      if ( m_frmGraph.Visible )
      {
        m_frmGraph.Focus( );
        m_frmGraph.WindowState = FormWindowState.Normal;
        return;
      }

      frmMenu frm = new frmMenu( m_data ,1 , string.Empty );
      string errmsg = string.Empty;
      //データ取得
      errmsg = SettingDataUpdate( );
      if ( errmsg != string.Empty )
      {
        MessageBox.Show( "設定データがサーバーから取得できませんでした。\r\n" + errmsg
                           , "サーバーエラー" ,
                           MessageBoxButtons.OK , MessageBoxIcon.Exclamation );
        return;
      }
      m_frmGraph = new frmGraph( );
      m_frmGraph.Text += "(MD8ビューアー)";
      m_frmGraph.p_data = m_data;
      m_frmGraph.IsAppMode = false;
      m_frmGraph.p_MenuForm = frm;
      m_frmGraph.Show( );
    }

    /// <summary>
    /// 操作履歴概要
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnOpSummary_Click( object sender , EventArgs e )
    {
      // Unlike the list, CSV and graph buttons, this opens a new operation history window without
      // reloading settings and without a p_MenuForm.
      if ( m_frmOpSummary.Visible )
      {
        m_frmOpSummary.Focus( );
        m_frmOpSummary.WindowState = FormWindowState.Normal;
        return;
      }

      m_frmOpSummary = new frmOpSummary( );
      m_frmOpSummary.Text += "(MD8ビューアー)";
      m_frmOpSummary.p_data = m_data;
      m_frmOpSummary.Show( );
    }

    /// <summary>
    /// アラーム履歴ボタン押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnAlarmSummary_Click( object sender , EventArgs e )
    {
      // Opens a new alarm history window with a p_MenuForm but without reloading settings first.
      if ( m_frmAlarmSummary.Visible )
      {
        m_frmAlarmSummary.Focus( );
        m_frmAlarmSummary.WindowState = FormWindowState.Normal;
        return;
      }

      frmMenu frm = new frmMenu( m_data ,1 , string.Empty );
      m_frmAlarmSummary = new frmArarmSummary( );
      m_frmAlarmSummary.Text += "(MD8ビューアー)";
      m_frmAlarmSummary.p_data = m_data;

      m_frmAlarmSummary.p_MenuForm = frm;

      m_frmAlarmSummary.Show( );
    }

    /// <summary>
    /// バージョン情報
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void バージョン情報AToolStripMenuItem_Click( object sender , EventArgs e )
    {
      frmViewerVersion frm = new frmViewerVersion( );
      frm.ShowDialog( );
    }
    #endregion

    #region インスタンス登録

    private void frmMenuViwer_KeyDown( object sender , KeyEventArgs e )
    {
      // KeyPreview lets these keys reach the form even while a button has focus. Shift+Alt+M opens
      // manual instance entry, applied the same way as the server search.
      if ( e.KeyCode == Keys.M
        && e.Shift 
        && e.Alt )
      {
        frmSQLServerInput frmIns = new frmSQLServerInput( );
        frmIns.ShowDialog( );

        if ( frmIns.DialogResult != DialogResult.OK )
        {
          return;
        }

        //サーバー検索完了
        ConnectSuccessSQLServer( frmIns.pInstanceName );
      }
      // Shift+Alt+8 (the main keyboard digit key) opens the DB timeout dialog on the shared data.
      if ( e.KeyCode == Keys.D8
        && e.Shift 
        && e.Alt )
      {
        frmDBTimeOut frmDb = new frmDBTimeOut( );
        frmDb.p_data = m_data ;
        frmDb.IsAppMode = false;
        frmDb.ShowDialog( );
      }
    }
    #endregion

    #region サーバーにアクセス可能かチェック(サーバーと設定データの更新）

    private string InstanceCheck( )
    {
      // Returns the instance check's message text; empty means the server answered.
      string errmsg = string.Empty;
      LogDataDb logdb = new LogDataDb( );
      logdb.InstanceName = m_data.Instance;
      errmsg = logdb.SqlServerInstanceCheckString( );
      return errmsg;
    }

    private string SettingDataUpdate( )
    {
      // Menu items and buttons are disabled and a top-most wait window is shown while the reads
      // run; the finally block undoes all of this on every exit, including early returns and
      // exceptions.
      this.サーバー選択OToolStripMenuItem.Enabled = false;
      this.終了XToolStripMenuItem.Enabled = false;

      BottunEnable( false );

      string errmsg = string.Empty;
      frmWaitForm wfrm = new frmWaitForm( );
      wfrm.TopMost = true;
      wfrm.Message = "データ取得中";
      wfrm.Show( );

      try
      {
        DataBaseOperations dbops = new DataBaseOperations( );
        DataBaseData dbData = new DataBaseData( );

        dbData.p_Instance = m_data.Instance;
        dbData.p_pc = m_data.PC;
        // The unit tables are copied into m_data.PC before the error is checked.
        dbops.ReadTransmitterUnit( dbData );
        errmsg = dbData.p_strErrMsg;
        m_data.PC.TbTrUnit = dbData.p_pc.TbTrUnit;
        m_data.PC.TbUnit = dbData.p_pc.TbUnit;

        if ( errmsg != string.Empty )
        {
          return errmsg;
        }

        //一覧表示データ取得
        errmsg = ItiranWatch( );
        if ( errmsg != string.Empty )
        {
          return errmsg;
        }
      }
      finally
      {
        wfrm.Close( );

        BottunEnable( true );

        this.サーバー選択OToolStripMenuItem.Enabled = true;
        this.終了XToolStripMenuItem.Enabled = true;
      }

      return string.Empty;
    }
    #endregion

    /// <summary>
    /// ボタン有効(無効)
    /// </summary>
    /// <param name="isenable"></param>
    private void BottunEnable( bool isenable )
    {
      // Covers the five function buttons only; the callers handle the menu items.
      this.btnItiran.Enabled = isenable;
      this.btnAlarmSummary.Enabled = isenable;
      this.btnCSV.Enabled = isenable;
      this.btnGraph.Enabled = isenable;
      this.btnOpSummary.Enabled = isenable;
    }

    /// <summary>
    /// Child windows are closed before m_data.Instance changes, then the new instance is saved
    /// through SettingData and shown in the title. Buttons are enabled only if the new instance
    /// passes SqlServerInstanceCheck; settings are not reloaded here, the list, CSV and graph
    /// buttons reload them when they open a window.
    /// </summary>
    private void ConnectSuccessSQLServer( string instancename )
    {
      //各子画面を閉じる
      CloseForm( );

      m_data.Instance = instancename;

      SettingData settingdata = new SettingData( );
      settingdata.FolderCheck( );
      settingdata.WriteSettingData( m_data.Instance );

      //Formタイトルを変更する
      this.Text = m_data.Instance.Replace( @"\MD8DATA" , "" ) + m_strversion;

      LogDataDb logdb = new LogDataDb( );
      logdb.InstanceName = m_data.Instance;
      if ( logdb.SqlServerInstanceCheck( ) )
      {
        //各ボタンを有効にする
        this.btnItiran.Enabled = true;
        this.btnAlarmSummary.Enabled = true;
        this.btnCSV.Enabled = true;
        this.btnGraph.Enabled = true;
        this.btnOpSummary.Enabled = true;
      }
      else
      {
        //各ボタンを無効にする
        this.btnItiran.Enabled = false;
        this.btnAlarmSummary.Enabled = false;
        this.btnCSV.Enabled = false;
        this.btnGraph.Enabled = false;
        this.btnOpSummary.Enabled = false;
      }
    }

    /// <summary>
    /// Closes and disposes only the child windows that are currently visible; the fields keep
    /// referring to those forms until a button replaces them.
    /// </summary>
    private void CloseForm( )
    {
      if ( m_frmItiran.Visible )
      {
        m_frmItiran.Close( );
        m_frmItiran.Dispose( );
      }

      if ( m_frmCSV.Visible )
      {
        m_frmCSV.Close( );
        m_frmCSV.Dispose( );
      }

      if ( m_frmGraph.Visible )
      {
        m_frmGraph.Close( );
        m_frmGraph.Dispose( );
      }

      if ( m_frmOpSummary.Visible )
      {
        m_frmOpSummary.Close( );
        m_frmOpSummary.Dispose( );
      }

      if ( m_frmAlarmSummary.Visible )
      {
        m_frmAlarmSummary.Close( );
        m_frmAlarmSummary.Dispose( );
      }
    }
  }
}
