/*
 * Collects recorded log data from a set of transmitter terminals through m_com, then saves it to
 * the database and reports the outcome. LogDataReadStart resets each terminal with
 * LogDataReadInit, clears the log buffers and blocks in LogDataWatch. LogDataWatch polls every
 * terminal and reads each finished block through LogDataReadProcess and LogBufferRead, and it
 * stops on completion, cancel or timeout. The fields m_logsw, m_logendsw, m_logtriggercnt,
 * m_logtimeout and LogTotalCount carry timing and progress between these methods. UI changes are
 * queued with BeginInvoke, and block handling runs between ThreadingMonitorEnter and
 * ThreadingMonitorExit.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace AnalysisMD
{
  /// <summary>
  /// メニュー画面
  /// </summary>
  public partial class frmMenu : AnalysisMD.ctl.BaseForm
  {
    /// <summary>
    /// 収録データ収集のイベント
    /// </summary>
    public bool LogDataReadStart(ExTreeNode[] _logterminals, DateTime startdate, ProgressBar _prog, Label lbl, Form owner)
    {
      // Runs one full collection. It returns false on cancel or timeout and true otherwise,
      // including when the data-read window is not showing a manual run. The terminals are held in
      // m_logcolterminals until they are saved, then that field is emptied.
      this.m_logcolterminals = new ExTreeNode[0];
      this.m_logcolterminals = _logterminals;
      this.m_islogfirst = true;
      this.m_logtriggercnt = 0;
      this.m_lbl = lbl;
      this.m_prog = _prog;
      this.m_tree.p_isLogCancel = false;
      this.m_logcancel = false;
      // The new stopwatches start stopped at zero. LogTrigger starts m_logsw and the watch loop
      // restarts m_logendsw, and LogDataWatch checks them against 3600 and 7200 seconds.
      this.m_logsw = new Stopwatch();
      this.m_logsw.Reset();
      this.m_logendsw = new Stopwatch();
      this.m_logendsw.Reset();
      this.m_logtimeout = false;
      DataBaseData mdbdata = new DataBaseData();
      // This is queued to the UI thread, so it reads LogTotalCount when it runs, not at this
      // point.
      this.BeginInvoke(new MethodInvoker(() =>
      {
        this.m_prog.Maximum = this.LogTotalCount;
        this.m_prog.Value = 0;
      }));
      // Start dates, retry counts and step flags must be reset on every terminal before the buffer
      // delete and the polling loop.
      this.LogDataReadInit(this.m_logcolterminals, startdate);
      if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
        this.m_frm.DataRead.ComStatus((short) 1);
      this.LogBufferDelete();
      // Blocks until every terminal finishes, a cancel flag is seen, a timeout fires or a
      // communication error ends the loop; window messages are pumped while it waits.
      this.LogDataWatch(this.m_logcolterminals);
      // The remaining count is zeroed so the next run starts from nothing.
      if (this.LogTotalCount != 0)
        this.LogTotalCount = 0;
      // Saving is skipped after a communication error in the watch loop. The status text is still
      // cleared and the outcome branches below still run.
      if (!this.m_isWatchError)
      {
        if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
          this.m_frm.DataRead.ComStatus((short) 5);
        if (this.m_logcancel || this.m_tree.p_isLogCancel)
        {
          // Only protocol version 2 gets a cancel command. It is sent under the same lock that
          // guards block handling in LogDataWatch.
          if (this.m_com.Version == 2)
          {
            ThreadingMonitorEnter();
            try
            {
              this.m_com.CancelTrigger((byte) 16);
            }
            finally
            {
              ThreadingMonitorExit();
            }
          }
          if (this.m_isautologcollected)
          {
            this.BeginInvoke(new MethodInvoker(() => this.statuslabel3.Text = "収録データ自動収集キャンセル中"));
          }
        }
        // Data is saved even after a cancel, so blocks already read are kept. The clone gives the
        // save its own array, because m_logcolterminals is emptied below.
        ExTreeNode[] terminals = (ExTreeNode[])this.m_logcolterminals.Clone();
        mdbdata.p_Terminals = terminals;
        mdbdata.p_pc = this.m_data.PC;
        this.m_mdbopr.SaveLogData(mdbdata);
        this.m_mdbopr.UpdateTransmitterNumUnit(mdbdata);
        DataBaseData saveddata = mdbdata;
        // Save errors are reported on the UI thread. A capacity shortage only shows a message; any
        // other non-empty message is written to the operation log and shown as a save failure.
        this.BeginInvoke(new MethodInvoker(() =>
        {
          DataBaseData mdbdata = saveddata;
          if (mdbdata.p_strErrMsg == "データベース容量不足")
          {
            this.m_msg.MessageShowDefault1(null, "データベース容量が不足しているため、収録データを保存できませんでした。", "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
          }
          if (mdbdata.p_strErrMsg != string.Empty)
          {
            mdbdata.p_User.UserID = "自動動作";
            mdbdata.p_User.FullName = string.Empty;
            mdbdata.p_Class = "収録データ収集";
            mdbdata.p_Content = "収録データ保存失敗";
            mdbdata.p_Comment = string.Empty;
            mdbdata.p_Detail = mdbdata.p_strErrMsg;
            this.m_mdbopr.OperationDataBase(mdbdata);
            this.m_msg.MessageShow(Message.Select.LogSaveNG);
          }
        }));
        // The save object and the DataBaseOperations instance are disposed and replaced. The new
        // operations object gets the same communication object.
        mdbdata.Dispose();
        mdbdata = new DataBaseData();
        this.m_mdbopr.Dispose();
        this.m_mdbopr = new DataBaseOperations();
        this.m_mdbopr.p_Com = this.m_com;
        // Both stopwatches are replaced with stopped ones, so no timing carries over from this
        // run.
        this.m_logsw = new Stopwatch();
        this.m_logsw.Stop();
        this.m_logendsw = new Stopwatch();
        this.m_logendsw.Stop();
        this.InsertData();
        this.LogDataLossWarningAll(this.m_logcolterminals, this.m_data.PC);
        this.UpdateDataRead(false);
        this.UpdateCSV(false);
        // Clears each terminal's end flag and record dates so that the next collection starts
        // empty.
        for (int index = 0; index < this.m_logcolterminals.Length; ++index)
        {
          this.m_logcolterminals[index].Transmitter.TotalFlag.IsLogEnd = false;
          this.m_logcolterminals[index].LogData.GetChs();
          this.m_logcolterminals[index].LogData.RecordDate = new DateTime[0];
        }
        this.m_logcolterminals = new ExTreeNode[0];
      }
      this.BeginInvoke(new MethodInvoker(() => this.statuslabel2.Text = string.Empty));
      try
      {
        // Cancel is checked before timeout, so a run that was both canceled and timed out is
        // logged as canceled.
        if (this.m_logcancel || this.m_tree.p_isLogCancel)
        {
          if (this.m_isautologcollected)
          {
            // For automatic collection the log names the signed-in user if there is one, and
            // otherwise the automatic-operation label.
            if (this.m_data.User.UserID != string.Empty)
            {
              mdbdata.p_User.UserID = this.m_data.User.UserID;
              mdbdata.p_User.FullName = this.m_data.User.FullName;
            }
            else
            {
              mdbdata.p_User.UserID = "自動動作";
              mdbdata.p_User.FullName = string.Empty;
            }
            mdbdata.p_Class = "収録データ自動収集";
            mdbdata.p_Content = "収録データ自動収集キャンセル";
            mdbdata.p_Comment = string.Empty;
            mdbdata.p_Detail = string.Empty;
            this.m_mdbopr.OperationDataBase(mdbdata);
          }

          if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
          {
            this.m_frm.DataRead.ComStatus((short) 11);
            mdbdata.p_User.UserID = this.m_data.User.UserID;
            mdbdata.p_User.FullName = this.m_data.User.FullName;
            mdbdata.p_Class = "収録データ収集";
            mdbdata.p_Content = "収録データ収集キャンセル";
            mdbdata.p_Comment = string.Empty;
            mdbdata.p_Detail = string.Empty;
            this.m_mdbopr.OperationDataBase(mdbdata);
          }
          return false;
        }
        else if (this.m_logtimeout)
        {
          if (this.m_isautologcollected)
          {
            mdbdata.p_User.UserID = "自動動作";
            mdbdata.p_User.FullName = string.Empty;
            mdbdata.p_Class = "収録データ自動収集";
            mdbdata.p_Content = "収録データ自動収集タイムアウト";
            mdbdata.p_Comment = string.Empty;
            mdbdata.p_Detail = string.Empty;
            this.m_mdbopr.OperationDataBase(mdbdata);
          }
          this.BeginInvoke(new MethodInvoker(() => this.m_msg.MessageShowDefault1(null, "収録データの収集がタイムアウトしました。\r\n" + DateTime.Now.ToString(), "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation)));
          if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
            this.m_frm.DataRead.ComStatus((short) 10);
          return false;
        }
        else
        {
          // A successful run without the manual data-read window returns true at once and writes
          // no operation-log entry.
          if (!this.m_frm.DataRead.Visible || !this.m_ismanuallogcollected)
            return true;
          // Fills the bar and re-enables the close box on the window's own UI thread before the
          // completion status is shown.
          this.m_frm.DataRead.BeginInvoke(new MethodInvoker(() =>
          {
            _prog.Value = this.m_prog.Maximum;
            this.m_frm.DataRead.ControlBox = true;
          }));
          this.m_frm.DataRead.ControlEnable(true);
          this.m_frm.DataRead.ComStatus((short) 6);
          if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
          {
            mdbdata.p_User.UserID = this.m_data.User.UserID;
            mdbdata.p_User.FullName = this.m_data.User.FullName;
            mdbdata.p_Class = "収録データ収集";
            mdbdata.p_Content = "収録データ収集完了";
            mdbdata.p_Comment = string.Empty;
            mdbdata.p_Detail = string.Empty;
            this.m_mdbopr.OperationDataBase(mdbdata);
          }
        }
        return true;
      }
      finally
      {
        // Runs on every return path, including cancel and timeout, so the last save object is
        // disposed each time.
        mdbdata.Dispose();
        GC.Collect();
      }
    }

    private void LogDataReadInit(ExTreeNode[] logterminals, DateTime startdate)
    {
      // Manual runs get no retries and read from the given date, or from the start of the buffer
      // when Is00Data is set. Automatic runs get three retries and pick a start from the previous
      // collection.
      for (int index = 0; index < logterminals.Length; ++index)
      {
        if (this.m_ismanuallogcollected)
        {
          logterminals[index].LogData.Retry = 0;
          this.statuslabel2.Text = ("収録データ収集中");
          if (!logterminals[index].LogData.Is00Data)
            logterminals[index].LogData.StartDate = startdate;
          else
            logterminals[index].LogData.StartDate = new DateTime();
        }
        else if (this.m_isautologcollected)
        {
          logterminals[index].LogData.Retry = 3;
          DateTime time = new DateTime();
          // An unset LastDate or a zero sampling period means there is no earlier collection to
          // continue, so the whole buffer is read (Is00Data).
          if (time.CompareTo(logterminals[index].LogData.LastDate) != 0 && logterminals[index].LogData.LastSampling.TotalSec != 0)
          {
            // A recorded loss start takes priority, and collection restarts where the earlier gap
            // began.
            if (time.CompareTo(logterminals[index].LogData.LossStartDate) != 0)
            {
              logterminals[index].LogData.Is00Data = false;
              logterminals[index].LogData.StartDate = logterminals[index].LogData.LossStartDate;
            }
            else
            {
              // Estimates the samples taken since LastDate. Example: 3600 s at 60 s sampling gives
              // 60 + 1 = 61, which is under 16000, so reading continues from LastDate. A gap above
              // 16000 samples reads the whole buffer instead. Convert.ToInt64 rounds to the
              // nearest integer.
              TimeSpan timeSpan = DateTime.Now - logterminals[index].LogData.LastDate;
              long num = Convert.ToInt64(timeSpan.TotalSeconds / logterminals[index].LogData.LastSampling.TotalSec) + 1L;
              if (num > 16000L)
              {
                logterminals[index].LogData.Is00Data = true;
              }
              else
              {
                logterminals[index].LogData.Is00Data = false;
                logterminals[index].LogData.StartDate = logterminals[index].LogData.LastDate;
              }
            }
          }
          else
            logterminals[index].LogData.Is00Data = true;
        }
        // Both modes reset the counters, create two fresh channels, and set step 0 and status Com.
        // IsFirstData marks that no block has been read yet, which later decides Failure versus
        // Deficit.
        logterminals[index].LogData.ChNum = 0;
        logterminals[index].LogData.ID = 0;
        logterminals[index].LogData.DataNum = 0;
        logterminals[index].LogData.IsEnableDeficit = false;
        logterminals[index].LogData.LogRecordDate.Clear();
        CHData[] chDataArray = new CHData[2];
        chDataArray[0] = new CHData();
        chDataArray[1] = new CHData();
        logterminals[index].LogData.SetChs(chDataArray);
        logterminals[index].Transmitter.TotalFlag.LogStep = 0;
        logterminals[index].LogData.LogStatus = BufferData.LogData.LogStatusIndex.Com;
        logterminals[index].LogData.IsLogIDMiss = false;
        logterminals[index].LogData.IsFirstData = true;
        logterminals[index].Transmitter.TotalFlag.IsLogTrigger = false;
      }
    }

    private bool LogTrigger(ExTreeNode _logterminal)
    {
      // Sends one block request for a terminal. Except for the first trigger of a run, it sends
      // nothing and returns true until m_counter.logtriggercount is above 250. The counter is
      // zeroed after each attempt.
      if (this.m_counter.logtriggercount <= (short) 250 && !this.m_islogfirst)
        return true;
      this.m_islogfirst = false;
      // m_logtriggercnt counts triggers in flight. The watch loop and LogFlagCheck lower it when a
      // block ends or is retried.
      ++this.m_logtriggercnt;
      this.m_counter.logtriggercount = (short) 0;
      _logterminal.Transmitter.TotalFlag.IsLogTrigger = true;
      string text = "\r\n\r\nＩＤ：" + _logterminal.Transmitter.ID.ToString("X") + "収録データ収集開始\r\n";
      this.m_com.DebugText(text);
      try
      {
        // A request is at most 2000 samples. With TotalNum 5000 the first block asks for 2000, and
        // the rest come in later blocks.
        if (_logterminal.LogData.TotalNum > 2000)
          _logterminal.LogData.Num = 2000;
        else
          _logterminal.LogData.Num = _logterminal.LogData.TotalNum;
        // Starts the trigger timer that LogDataWatch limits to 3600 seconds, and zeroes the end
        // timer while the block is in progress.
        this.m_logsw.Start();
        this.m_logendsw.Reset();
        if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
          this.m_frm.DataRead.ComStatus((short) 1);
        // Terminals that fail AllVersion1IDCheck get one trigger. The others get an EEPROM trigger
        // with argument 1 and then 2. Is00Data picks the form without StartDate. Any failed send
        // reports a communication error and returns false.
        if (!this.AllVersion1IDCheck(_logterminal.Transmitter.ID))
        {
          if (_logterminal.LogData.Is00Data)
          {
            if (!this.m_com.LogBeginCollectionTrigger(_logterminal.Transmitter.ID, _logterminal.LogData.Num))
            {
              this.WatchComError();
              return false;
            }
          }
          else if (!this.m_com.LogCollectionTrigger(_logterminal.Transmitter.ID, _logterminal.LogData.StartDate, _logterminal.LogData.Num))
          {
            this.WatchComError();
            return false;
          }
        }
        else
        {
          for (int index = 0; index < 2; ++index)
          {
            if (_logterminal.LogData.Is00Data)
            {
              if (!this.m_com.LogBeginCollectionTriggerEEPROM(_logterminal.Transmitter.ID, _logterminal.LogData.Num, index + 1))
              {
                this.WatchComError();
                return false;
              }
            }
            else if (!this.m_com.LogCollectionTriggerEEPROM(_logterminal.Transmitter.ID, _logterminal.LogData.StartDate, _logterminal.LogData.Num, index + 1))
            {
              this.WatchComError();
              return false;
            }
          }
        }
        this.m_counter.flagCount = (short) 50;
      }
      catch (Exception ex)
      {
        // An exception is only logged, and the method still returns true.
        this.m_debug.DebugLog(ex);
      }
      finally
      {
        this.m_counter.logtriggercount = (short) 0;
      }
      return true;
    }

    private void LogDataWatch(ExTreeNode[] terminals)
    {
      // Polls every terminal until all have finished, waiting 1 ms per terminal and 70 ms per
      // pass. It returns early on cancel, on either timeout, on a failed read or on a
      // communication error. endcount counts the terminals that are done.
      Stopwatch stopwatch = new Stopwatch();
      int endcount = 0;
      stopwatch.Start();
      while (true)
      {
        // The loop's own stopwatch is limited to 21600 seconds. It is reset whenever a terminal's
        // block ends.
        int elapsedSec = (int) stopwatch.ElapsedMilliseconds / 1000;
        if (elapsedSec > 21600)
        {
          this.m_logtimeout = true;
          this.LogTotalCount = 0;
          this.BeginInvoke(new MethodInvoker(() => this.NotifyLogCollectTimeout()));
          return;
        }
        for (int index = 0; index < terminals.Length; ++index)
        {
          int sinceTriggerSec = (int) this.m_logsw.ElapsedMilliseconds / 1000;
          int sinceEndSec = (int) this.m_logendsw.ElapsedMilliseconds / 1000;
          // A cancel, more than 3600 s since the last trigger, or more than 7200 s since the last
          // block ended stops the run. That terminal's remaining count and LogTotalCount are
          // zeroed first.
          if (this.m_logcancel || this.m_tree.p_isLogCancel || (sinceTriggerSec > 3600 || sinceEndSec > 7200))
          {
            int logTotalCount1 = this.LogTotalCount;
            int logStep = (int) terminals[index].Transmitter.TotalFlag.LogStep;
            terminals[index].LogData.TotalNum = 0;
            terminals[index].Transmitter.TotalFlag.LogStep = 0;
            this.LogTotalCount = 0;
            if (sinceTriggerSec > 3600)
            {
              this.m_logtimeout = true;
              this.BeginInvoke(new MethodInvoker(() =>
              {
                this.m_com.DebugText("\r\n" + DateTime.Now.ToString() + "自動収集リセットタイムアウト\r\n");
                this.m_debug.DebugLog("収録データ収集", "収集リセットタイムアウト");
              }));
              return;
            }
            // The end timeout builds a dump of each terminal's flags plus the trigger and end
            // counts and queues NotifyLogEndTimeout with it. A plain cancel returns without
            // setting m_logtimeout.
            if (sinceEndSec > 7200)
            {
              string text = string.Empty;
              for (int TerminalNo = 0; TerminalNo < terminals.Length; ++TerminalNo)
              {
                text = text + "送信器ID：" + terminals[TerminalNo].Transmitter.ID.ToString("X") + "\r\nIsLogCollect：" + terminals[TerminalNo].Transmitter.TotalFlag.IsLogCollect.ToString() + "\r\nIsLogTimeout：" + terminals[TerminalNo].Transmitter.TotalFlag.IsLogTimeout.ToString() + "\r\nIsLogTrigger：" + terminals[TerminalNo].Transmitter.TotalFlag.IsLogTrigger.ToString() + "\r\nTotalNum：" + terminals[TerminalNo].LogData.TotalNum.ToString() + "\r\nLogStatus：" + terminals[TerminalNo].LogData.LogStatus.ToString() + "\r\nLogStep：" + logStep.ToString() + "\r\nIsLogEnd：" + terminals[TerminalNo].Transmitter.TotalFlag.IsLogEnd.ToString() + "\r\n\r\n";
              }
              this.m_logtimeout = true;
              string withCounts = text + "m_logtriggercnt：" + this.m_logtriggercnt.ToString() + "\r\nLogTotalCount:" + logTotalCount1.ToString();
              string withEndCount = withCounts + "\r\n収集終了端末数：" + endcount.ToString() + "\r\n";
              text = withEndCount;
              this.BeginInvoke(new MethodInvoker(() => this.NotifyLogEndTimeout(text)));
            }
            return;
          }
          this.LogTriggerProcess(terminals[index]);
          // A finished block is handled under the lock. All three stopwatches are reset and the
          // in-flight trigger count drops by one.
          if (terminals[index].Transmitter.TotalFlag.IsLogEnd)
          {
            ThreadingMonitorEnter();
            this.m_logsw.Reset();
            this.m_logendsw.Reset();
            stopwatch.Reset();
            --this.m_logtriggercnt;
            try
            {
              // A terminal already marked Failure or Deficit is not read. Its remaining count is
              // subtracted from the total and zeroed, so it counts as ended below. For other
              // terminals, a failed read stops the whole loop.
              if (terminals[index].LogData.LogStatus == BufferData.LogData.LogStatusIndex.Failure || terminals[index].LogData.LogStatus == BufferData.LogData.LogStatusIndex.Deficit)
              {
                int totalNum = terminals[index].LogData.TotalNum;
                this.LogTotalCount -= totalNum;
                terminals[index].LogData.TotalNum = 0;
                this.m_com.DebugText("\r\n\r\nID:" + terminals[index].Transmitter.ID.ToString("X") + "\r\nLogStatus:" + terminals[index].LogData.LogStatus.ToString() + "\r\nIsEnableDeficit:" + terminals[index].LogData.IsEnableDeficit.ToString() + "\r\nLogTotalCount:" + this.LogTotalCount.ToString() + "\r\nIsLogIDMiss:" + terminals[index].LogData.IsLogIDMiss.ToString() + "\r\nRetry:" + terminals[index].LogData.Retry.ToString() + "\r\nTotalNum:" + totalNum.ToString() + "\r\nendcount:" + endcount.ToString() + "\r\n\r\n");
              }
              else if (!this.LogDataReadProcess(terminals[index]))
              {
                return;
              }
              // An ID mismatch with retries left clears the flags and uses one retry. TotalNum is
              // unchanged, so the same block is requested again.
              if (terminals[index].LogData.IsLogIDMiss && terminals[index].LogData.Retry > 0)
              {
                terminals[index].LogData.IsLogIDMiss = false;
                terminals[index].LogData.IsEnableDeficit = false;
                --terminals[index].LogData.Retry;
              }
              else
              {
                if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
                {
                  int count = this.LogTotalCount;
                  this.m_frm.DataRead.BeginInvoke(new MethodInvoker(() => this.UpdateLogProgress(count)));
                }
                // TotalNum at zero means the terminal is done. A recorded gap makes it Deficit, a
                // status still at Com becomes Success, and an earlier Failure stays. If data
                // remains, the status goes back to Com for the next block.
                if (terminals[index].LogData.TotalNum == 0)
                {
                  ++endcount;
                  if (terminals[index].LogData.IsEnableDeficit)
                    terminals[index].LogData.LogStatus = BufferData.LogData.LogStatusIndex.Deficit;
                  else if (terminals[index].LogData.LogStatus == BufferData.LogData.LogStatusIndex.Com)
                    terminals[index].LogData.LogStatus = BufferData.LogData.LogStatusIndex.Success;
                  this.DebugLogData(terminals[index]);
                  this.MenuUpdate(frmMenu.UpdateType.Tree);
                  switch (terminals[index].LogData.LogStatus)
                  {
                    case BufferData.LogData.LogStatusIndex.Success:
                      if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
                      {
                        this.m_frm.DataRead.ComStatus((short) 2, "ID:" + terminals[index].Transmitter.ID.ToString("X") + "\r\n");
                        this.m_frm.DataRead.UpdateStatus(terminals[index].Transmitter.TerminalNo - 1, terminals[index]);
                        break;
                      }
                      break;
                    case BufferData.LogData.LogStatusIndex.Failure:
                      if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
                      {
                        this.m_frm.DataRead.ComStatus((short) 4, "ID:" + terminals[index].Transmitter.ID.ToString("X") + "\r\n");
                        this.m_frm.DataRead.UpdateStatus(terminals[index].Transmitter.TerminalNo - 1, terminals[index]);
                        break;
                      }
                      break;
                    case BufferData.LogData.LogStatusIndex.Deficit:
                      if (this.m_frm.DataRead.Visible && this.m_ismanuallogcollected)
                      {
                        this.m_frm.DataRead.ComStatus((short) 3, "ID:" + terminals[index].Transmitter.ID.ToString("X") + "\r\n");
                        this.m_frm.DataRead.UpdateStatus(terminals[index].Transmitter.TerminalNo - 1, terminals[index]);
                        break;
                      }
                      break;
                  }
                }
                else
                {
                  terminals[index].LogData.IsLogIDMiss = false;
                  terminals[index].LogData.LogStatus = BufferData.LogData.LogStatusIndex.Com;
                }
              }
              // After each block the terminal status is checked, and on version 2 the monitor data
              // as well. Either failing reports a communication error and ends the loop. An ID
              // mismatch also saves the communication text to a file named with the transmitter
              // ID.
              if (this.ComStatusOne(terminals[index].Transmitter.TerminalNo, terminals[index]))
              {
                if (this.m_com.Version == 2 && !this.ComMonitorData(terminals[index].Transmitter.TerminalNo, terminals[index]))
                {
                  this.WatchComError();
                  return;
                }
                if (terminals[index].LogData.IsLogIDMiss)
                  this.m_com.SaveText(this.m_data.PC.DEFAULT_SETTINGPATH + "/ID不一致modbus_" + terminals[index].Transmitter.ID.ToString("X") + ".txt");
              }
              else
              {
                this.WatchComError();
                return;
              }
            }
            catch (Exception ex)
            {
              this.m_debug.DebugLog(ex);
            }
            finally
            {
              // Clearing the end, trigger and step flags lets the next block start. The end timer
              // restarts here, so the 7200-second limit counts from this block.
              terminals[index].Transmitter.TotalFlag.IsLogEnd = false;
              terminals[index].Transmitter.TotalFlag.IsLogTrigger = false;
              terminals[index].Transmitter.TotalFlag.LogStep = 0;
              this.m_logendsw.Start();
              ThreadingMonitorExit();
            }
          }
          // Stops when endcount reaches the terminal count. With an empty array this check and the
          // cancel check are never reached, and only the 21600-second limit ends the loop.
          if (endcount == terminals.Length)
          {
            terminals[index].Transmitter.TotalFlag.IsLogEnd = false;
            this.m_logsw.Stop();
            this.m_logendsw.Stop();
            stopwatch.Stop();
            return;
          }
          Thread.Sleep(1);
        }
        Thread.Sleep(70);
        // Processes pending window messages on the calling thread between passes.
        Application.DoEvents();
      }
    }

    private bool LogFlagCheck(ExTreeNode terminal)
    {
      // Advances a terminal's step and returns true once its block is over. Step 0 moves to 1 when
      // collection starts, and a timeout there is only logged. In step 1, a timeout with retries
      // left undoes the trigger by lowering the retry and trigger counts and resetting flags and
      // timers, then returns false. Without retries the status becomes Failure if no block was
      // read yet, else Deficit. Step -1 marks a finished block.
      TransmitterData transmitter = terminal.Transmitter;
      switch (transmitter.TotalFlag.LogStep)
      {
        case 0:
          if (transmitter.TotalFlag.IsLogCollect)
            transmitter.TotalFlag.LogStep = 1;
          if (transmitter.TotalFlag.IsLogTimeout)
          {
            string str = "------Step0で収録データ収集タイムアウト------\r\n" + "送信器ID：" + terminal.Transmitter.ID.ToString("X") + "\r\n" + "Retry：" + terminal.LogData.Retry.ToString() + "\r\n";
            this.m_com.DebugText(str);
            break;
          }
          break;
        case 1:
          if (transmitter.TotalFlag.IsLogTimeout)
          {
            string str = "------収録データ収集タイムアウト------\r\n" + "送信器ID：" + terminal.Transmitter.ID.ToString("X") + "\r\n" + "Retry：" + terminal.LogData.Retry.ToString() + "\r\n";
            this.m_com.DebugText(str);
            if (terminal.LogData.Retry > 0)
            {
              --terminal.LogData.Retry;
              --this.m_logtriggercnt;
              transmitter.TotalFlag.IsLogCollect = false;
              transmitter.TotalFlag.IsLogTimeout = false;
              transmitter.TotalFlag.LogStep = 0;
              transmitter.TotalFlag.IsLogTrigger = false;
              this.m_logsw.Reset();
              this.m_logendsw.Reset();
              return false;
            }
            if (terminal.LogData.IsFirstData)
              terminal.LogData.LogStatus = BufferData.LogData.LogStatusIndex.Failure;
            else
              terminal.LogData.LogStatus = BufferData.LogData.LogStatusIndex.Deficit;
            transmitter.TotalFlag.IsLogCollect = false;
            transmitter.TotalFlag.LogStep = -1;
            return true;
          }
          if (!transmitter.TotalFlag.IsLogCollect && !transmitter.TotalFlag.IsLogTimeout)
          {
            transmitter.TotalFlag.LogStep = -1;
            return true;
          }
          break;
      }
      return false;
    }

    private bool LogDataReadProcess(ExTreeNode _terminal)
    {
      // Reads a finished block and takes what it used from TotalNum and LogTotalCount. It returns
      // false only when the buffer read fails. An ID mismatch with retries left returns true and
      // changes no counts.
      BufferData.LogData templog = new BufferData.LogData();
      if (!this.LogBufferRead(_terminal, templog, (ProgressBar) null, (Label) null))
        return false;
      if (_terminal.LogData.IsLogIDMiss && _terminal.LogData.Retry > 0)
        return true;

      if (templog.DataNum > 0)
      {
        int readCount = 0;
        // With a loss and retries left, only the samples before the gap are counted. Example:
        // TotalNum 5000 and LossStartNum 301 count 300 and leave 4700. One retry is used, and the
        // gap flag is cleared for the re-read.
        if (templog.LossStartNum > 0 && _terminal.LogData.Retry > 0)
        {
          int beforeLoss = _terminal.LogData.LossStartNum - 1;
          int totalNum = _terminal.LogData.TotalNum;
          int consumed = beforeLoss;
          int remaining = totalNum - consumed;
          _terminal.LogData.TotalNum = remaining;
          readCount = beforeLoss;
          --_terminal.LogData.Retry;
          _terminal.LogData.IsEnableDeficit = false;
        }
        else if (templog.DataNum < 2000)
        {
          // Fewer than 2000 samples means this is the last block, so everything left counts as
          // read.
          readCount = _terminal.LogData.TotalNum;
          _terminal.LogData.TotalNum = 0;
        }
        else
        {
          // A full block uses Num. Example: 5000 remaining with Num 2000 leaves 3000.
          readCount = _terminal.LogData.Num;
          int totalNum = _terminal.LogData.TotalNum;
          int consumed = readCount;
          int remaining = totalNum - consumed;
          _terminal.LogData.TotalNum = remaining;
        }
        this.LogTotalCount -= readCount;
      }
      else
      {
        // A block with no data drops the terminal's remaining count, which ends that terminal.
        this.LogTotalCount -= _terminal.LogData.TotalNum;
        _terminal.LogData.TotalNum = 0;
        _terminal.LogData.IsLogIDMiss = false;
      }
      // After the first block these flags are cleared. Later requests then use the advanced
      // StartDate, and later losses become Deficit instead of Failure.
      if (_terminal.LogData.IsFirstData)
        _terminal.LogData.IsFirstData = false;
      if (_terminal.LogData.Is00Data)
        _terminal.LogData.Is00Data = false;
      return true;
    }

    /// <summary>
    /// バッファクリア
    /// </summary>
    private bool LogBufferDelete()
    {
      // Clears all log data buffers through m_com under the lock. A reported failure calls
      // WatchComError and returns false; an exception is only logged and returns true.
      try
      {
        ThreadingMonitorEnter();
        if (!this.m_com.LogDataBufferAllDelete())
        {
          this.WatchComError();
          return false;
        }
      }
      catch (Exception ex)
      {
        this.m_debug.DebugLog(nameof (LogBufferDelete), ex);
      }
      finally
      {
        ThreadingMonitorExit();
      }
      return true;
    }

    /// <summary>
    /// 実行するたびに収録データバッファメモリを読み込む
    /// </summary>
    public bool LogBufferRead(ExTreeNode _logterminal, BufferData.LogData templog, ProgressBar prog, Label lbl)
    {
      // Fetches one block into templog, checks it against the terminal and moves StartDate past
      // the data read. It returns false only when GetLogData reports failure; an exception there
      // is logged and the checks go on. The first receiver's ID is copied only when a receiver
      // exists.
      if (m_data.Receivers.Length != 0)
        _logterminal.LogData.ReceiverID = this.m_data.Receivers[0].Receiver.ID;
      string cmparebuf = string.Empty;
      try
      {
        if (!this.m_com.GetLogData(templog, _logterminal.LogData, prog, lbl, _logterminal.Transmitter.ID, ref cmparebuf, this))
        {
          this.WatchComError();
          return false;
        }
      }
      catch (Exception ex)
      {
        this.m_debug.DebugLog("LogBufferRead", ex);
      }
      // Data carrying another transmitter ID is discarded. With retries left the method returns at
      // once and leaves StartDate unchanged, so the block can be retried. Without retries a first
      // block becomes Failure and a later one is marked as a gap, and StartDate still moves by a
      // full request.
      if (templog.ID != _logterminal.Transmitter.ID)
      {
        try
        {
          _logterminal.LogData.IsLogIDMiss = true;
          templog.DataNum = 0;
          templog.LossStartNum = 0;
          if (_logterminal.LogData.Retry <= 0)
          {
            if (_logterminal.LogData.IsFirstData)
            {
              _logterminal.LogData.LogStatus = BufferData.LogData.LogStatusIndex.Failure;
              this.m_com.DebugText("\r\n不一致全欠損\r\n");
            }
            else
              _logterminal.LogData.IsEnableDeficit = true;
          }
          else
          {
            this.m_com.DebugText("\r\n\r\n不一致リトライ:" + (_logterminal.LogData.Retry - 2).ToString() + "\r\n\r\n");
            return true;
          }
        }
        catch (Exception ex)
        {
          this.m_debug.DebugLog("不一致処理", ex);
        }
      }
      else if ((int) templog.BufferUniqueID != (int) _logterminal.LogData.BufferUniqueID || (int) templog.BufferUniqueID > 100)
      {
        // A buffer unique ID that differs from the terminal's, or is above 100, discards the block
        // along with all channel data and record dates, and marks the terminal Failure.
        _logterminal.LogData.IsLogIDMiss = true;
        _logterminal.LogData.DataNum = 0;
        templog.DataNum = 0;
        templog.LossStartNum = 0;
        _logterminal.LogData.LogStatus = BufferData.LogData.LogStatusIndex.Failure;
        CHData[] chs = _logterminal.LogData.GetChs();
        chs[0].Data.Clear();
        chs[1].Data.Clear();
        _logterminal.LogData.LogRecordDate.Clear();
        this.m_com.DebugText("\r\nユニークID不一致全欠損\r\n");
      }
      TimeSpan timeSpan = new TimeSpan();
      // With a loss and retries left, StartDate moves only to the gap, (LossStartNum − 1) ×
      // sampling seconds; otherwise it moves by a full request, Num × sampling. Example: Num 2000
      // at 60 s adds 120000 s, and LossStartNum 301 adds 18000 s. A loss always sets
      // IsEnableDeficit.
      if (templog.LossStartNum > 0)
      {
        if (!_logterminal.LogData.IsEnableDeficit)
          _logterminal.LogData.IsEnableDeficit = true;
        if (_logterminal.LogData.Retry > 0)
        {
          int num = templog.LossStartNum - 1;
          timeSpan = new TimeSpan(0, 0, Convert.ToInt32((double) num * _logterminal.LogData.Sampling.TotalSec));
        }
        else
          timeSpan = new TimeSpan(0, 0, Convert.ToInt32((double) _logterminal.LogData.Num * _logterminal.LogData.Sampling.TotalSec));
      }
      else
        timeSpan = new TimeSpan(0, 0, Convert.ToInt32((double) _logterminal.LogData.Num * _logterminal.LogData.Sampling.TotalSec));
      _logterminal.LogData.StartDate = _logterminal.LogData.StartDate.Add(timeSpan);
      return true;
    }
  }

}
