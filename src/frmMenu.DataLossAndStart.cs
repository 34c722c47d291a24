/*
 * Tracks missing logged data for wireless transmitter terminals, starts the application's database
 * and settings, exports logged data to CSV once a day, and supplies display and formatting helpers
 * for the main menu form. The data-loss path writes loss data to the database through
 * DataBaseOperations, then LogDataLossWarningAlarm reads each terminal's dates back and uses
 * DataLossCheck to set or clear the loss flags and to count new and cleared warnings. Calls to the
 * communication object m_com for warning output and release run between ThreadingMonitorEnter and
 * ThreadingMonitorExit, which lock the form itself. Startup code runs long jobs on worker threads
 * and keeps the UI responsive by calling Application.DoEvents until a flag field is cleared. Most
 * methods read and replace shared state in m_data (PC settings, receivers, terminals) and m_flag.
 */
namespace AnalysisMD
{
    using AnalysisMD.ctl;
    using AnalysisMD.ds;
    using AnalysisMD.Properties;
    using Microsoft.VisualBasic.FileIO;
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class frmMenu : BaseForm
    {
        /// <summary>
        /// Marks every sample of a terminal's log as lost: each channel below ChNum gets Num copies
        /// of 0x7ffb, and RecordDate gets one time per sample, spaced by the sampling interval.
        /// Example: StartDate 10:00:00, TotalSec 60, Num 3 gives 10:00:00, 10:01:00, 10:02:00.
        /// Exceptions are logged and not rethrown.
        /// </summary>
        public void LogDataAllLoss(ExTreeNode _logterminal)
        {
            try
            {
                BufferData.LogData logData = _logterminal.LogData;
                CHData[] chs = _logterminal.LogData.GetChs();
                DateTime startDate = logData.StartDate;
                // The deficit flag is set even when the sampling interval is zero and no data is
                // written.
                logData.IsEnableDeficit = true;
                // A zero sampling interval leaves DataNum at 0, and the channel lists and
                // RecordDate stay as they were.
                if (logData.Sampling.TotalSec == 0)
                {
                    logData.DataNum = 0;
                }
                else
                {
                    logData.DataNum = _logterminal.LogData.Num;
                    logData.RecordDate = new DateTime[logData.DataNum];
                    for (int i = 0; i < chs.Length; i++)
                    {
                        // The channel array can hold more entries than ChNum; the extra channels
                        // are skipped and keep their old data.
                        if (i >= logData.ChNum)
                        {
                            continue;
                        }
                        chs[i].Data.Clear();
                        for (int j = 0; j < (_logterminal.LogData.Num); j++)
                        {
                            chs[i].Data.Add(0x7ffb);
                            // Dates are built only during the pass over channel 0, so RecordDate
                            // is filled once. If ChNum is 0, its entries keep the default
                            // DateTime.
                            if (i == 0)
                            {
                                logData.RecordDate[j] = startDate;
                                TimeSpan ts = new TimeSpan(0, 0, logData.Sampling.TotalSec);
                                startDate = startDate.Add(ts);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                base.m_debug.DebugLog("全欠損データ追加", exception);
            }
        }

        /// <summary>
        /// Makes sure the first receiver and every terminal's transmitter have rows in the cached
        /// PC tables. Missing IDs are inserted into the database, and the cached tables are
        /// reloaded from it.
        /// </summary>
        private void InsertData()
        {
            DataRow[] rowArray;
            ExTreeNode treeNodeReciver;
            // Only Receivers[0] is checked. The receiver table is reloaded only when a row had to
            // be inserted.
            if (this.m_data.Receivers.Length > 0)
            {
                treeNodeReciver = this.m_data.Receivers[0];
                rowArray = this.m_data.PC.TbRcv.Select("受信器ID = '" + treeNodeReciver.Receiver.ID.ToString() + "'");
                if (rowArray.Length <= 0)
                {
                    using (LogDataDb db = new LogDataDb())
                    {
                        db.InsertReciverData(treeNodeReciver.Receiver.ID);
                        this.m_data.PC.TbRcv = db.ReadReciverData();
                    }
                }
            }
            ExTreeNode[] terminals = this.m_data.Terminals;
            // Collects the IDs of transmitters that have no row yet, so they can be inserted with
            // a single call as an int array.
            ArrayList iDList = new ArrayList();
            for (int i = 0; i < (terminals.Length); i++)
            {
                rowArray = this.m_data.PC.TbTrn.Select("送信器ID = '" + terminals[i].Transmitter.ID.ToString() + "'");
                if (rowArray.Length <= 0)
                {
                    iDList.Add(terminals[i].Transmitter.ID);
                }
            }
            using (LogDataDb db2 = new LogDataDb())
            {
                if (iDList.Count > 0)
                {
                    db2.InsertTransmitterData((int[])iDList.ToArray(typeof(int)));
                }
                // The transmitter table is reloaded even when nothing was inserted, so TbTrn
                // always reflects the database after this call.
                this.m_data.PC.TbTrn = db2.ReadTransmitterData();
            }
        }

        /// <summary>
        /// Hands the current PC data to m_mdbopr so the transmitter IDs can be brought up to date,
        /// then stores the returned PC object back in m_data. Always returns true.
        /// </summary>
        private bool LogDataTransmitterIDSQLServer()
        {
            using (DataBaseData data = new DataBaseData())
            {
                data.p_pc = this.m_data.PC;
                this.m_mdbopr.TransmitterIDMdbData(data);
                this.m_data.PC = data.p_pc;
            }
            return true;
        }

        /// <summary>
        /// Writes loss data for all given terminals through DataBaseOperations, sharing m_com with
        /// it. The garbage collection at the end runs after both database objects have been
        /// disposed.
        /// </summary>
        private void LogDataAllLossDB(ExTreeNode[] _terminals, PCData pc)
        {
            using (DataBaseOperations op = new DataBaseOperations())
            {
                using (DataBaseData data = new DataBaseData())
                {
                    data.p_Terminals = _terminals;
                    op.p_Com = m_com;
                    data.p_pc = pc;
                    op.DataLossAllMdbData(data);
                    data.Dispose();
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// Single-terminal form of LogDataAllLossDB, using DataLossMdbData.
        /// </summary>
        private void LogDataLossDB(ExTreeNode _terminal, PCData pc)
        {
            using (DataBaseOperations op = new DataBaseOperations())
            {
                using (DataBaseData data = new DataBaseData())
                {
                    data.p_Terminal = _terminal;
                    data.p_pc = pc;
                    op.p_Com = m_com;
                    op.DataLossMdbData(data);
                    data.Dispose();
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// Refreshes the transmitter IDs before the loss update. m_data.PC is read after that
        /// refresh, so LogDataLossWarningAll gets the updated PC object.
        /// </summary>
        public bool UpdateTerminalsData(ExTreeNode[] _terminals)
        {
            this.LogDataTransmitterIDSQLServer();
            return this.LogDataLossWarningAll(_terminals,m_data.PC);
        }

        /// <summary>
        /// Clears the loss state of all terminals, but only when loss monitoring is off (DataLoss
        /// 0) or warnings have not been started. In any other case it does nothing and returns
        /// true. Returns false only when the warning release sent through m_com fails.
        /// </summary>
        private bool LogDataLossRelease(ExTreeNode[] _terminals)
        {
            if ((this.m_data.PC.DataLoss == 0) || !this.m_iswarningStart)
            {
                // Returning early with no receivers also keeps Receivers[0] from being read
                // further down.
                if (this.m_data.Receivers.Length <= 0)
                {
                    return true;
                }
                for (int i = 0; i < _terminals.Length; i++)
                {
                    // A terminal that was in loss is moved to the cleared state. Its mail flag is
                    // set and a release entry (false) is written to the loss history. Terminals
                    // that were not in loss only have their mail flag cleared.
                    if (_terminals[i].Transmitter.TotalFlag.IsLossLogData)
                    {
                        _terminals[i].Transmitter.TotalFlag.IsLossLogDataMail = true;
                        _terminals[i].Transmitter.TotalFlag.IsLossLogData = false;
                        using (LogDataDb db = new LogDataDb())
                        {
                            db.InsertDataLossHistory(this.m_data.PC.TbTrn, System.DateTime.Now, _terminals[i].Transmitter, false);
                        }
                    }
                    else
                    {
                        _terminals[i].Transmitter.TotalFlag.IsLossLogDataMail = false;
                    }
                }
                this.m_flag.IsLossLogData = false;
                this.SendDataLoss(this.m_data.PC, this.m_data.Receivers[0], _terminals);
                // The release call runs under the form's monitor. The finally block exits the
                // monitor even when the method returns false.
                this.ThreadingMonitorEnter();
                try
                {
                    bool flag = this.m_com.WarningAbnormalityRelease();
                    if (!flag)
                    {
                        return false;
                    }
                }
                finally
                {
                    this.ThreadingMonitorExit();
                }
            }
            return true;
        }

        /// <summary>
        /// Writes loss data for all terminals, then checks the alarm without the terminal-count
        /// option. UpdateTerminalsData and other callers pass the PC object to use.
        /// </summary>
        public bool LogDataLossWarningAll(ExTreeNode[] _terminals,PCData pc)
        {
            this.LogDataAllLossDB(_terminals,pc);
            return this.LogDataLossWarningAlarm(false);
        }

        /// <summary>
        /// Single-terminal form. isterminalcount is passed on to the list and data-read updates at
        /// the end of the alarm check.
        /// </summary>
        public bool LogDataLossWarning(ExTreeNode _terminal, PCData pc, bool isterminalcount)
        {
            this.LogDataLossDB(_terminal, pc);
            return this.LogDataLossWarningAlarm(isterminalcount);
        }

        /// <summary>
        /// Reloads loss information for every terminal, decides which terminals are in loss, and
        /// sends warning output, release and a loss notice through m_com. The finally block always
        /// refreshes the form and the lists and disposes db, including after the early return and
        /// after a failed m_com call. An exception is logged and the method still returns true.
        /// </summary>
        private bool LogDataLossWarningAlarm(bool isterminalcount)
        {
            LogDataDb db = new LogDataDb();
            // Works on a copy of the terminal array, so replacing m_data.Terminals during the
            // check does not change the loop. The nodes themselves are shared, because Array.Clone
            // copies only references.
            ExTreeNode[] argTerminals = (ExTreeNode[])m_data.Terminals.Clone();
            try
            {
                this.m_com.DebugText("\r\n\r\n全端末のデータ欠損情報更新開始\r\n\r\n");
                for (int i = 0; i < argTerminals.Length; i++)
                {
                    db.GetBeforeDate(argTerminals[i], this.m_data.PC);
                    // Loss details are fetched only for terminals whose BeforeDate was found,
                    // meaning it is not DateTime.MinValue.
                    if (DateTime.MinValue.CompareTo(argTerminals[i].LogData.BeforeDate) != 0)
                    {
                        db.GetDataLossInfo(argTerminals[i]);
                    }
                }
                // With monitoring off or not started, only the global loss flag is cleared. The
                // terminal flags are left for LogDataLossRelease to handle.
                if ((!this.m_iswarningStart || (this.m_data.PC.DataLoss == 0)))
                {
                    this.m_flag.IsLossLogData = false;
                    return true;
                }

                // warningcount counts terminals that have newly entered loss, and warningrecount
                // counts terminals that have just left it. Both are raised inside DataLossCheck or
                // in the branch below.
                int warningcount = 0;
                int warningrecount = 0;
                bool warningflag = false;
                DateTime minValue = DateTime.MinValue;
                for (int i = 0; i < (argTerminals.Length); i++)
                {
                    // The reference time is LossStartDate when it is set, otherwise LastDate. A
                    // terminal with neither is treated as recovered: if it was in loss, it is
                    // cleared and counted as a release.
                    if (minValue.CompareTo(argTerminals[i].LogData.LossStartDate) != 0)
                    {
                        argTerminals[i].Transmitter.TotalFlag.IsLossLogData = this.DataLossCheck(argTerminals[i], argTerminals[i].LogData.LossStartDate, ref warningcount, ref warningrecount);
                    }
                    else if (minValue.CompareTo(argTerminals[i].LogData.LastDate) != 0)
                    {
                        argTerminals[i].Transmitter.TotalFlag.IsLossLogData = this.DataLossCheck(argTerminals[i], argTerminals[i].LogData.LastDate, ref warningcount, ref warningrecount);
                    }
                    else if (argTerminals[i].Transmitter.TotalFlag.IsLossLogData)
                    {
                        argTerminals[i].Transmitter.TotalFlag.IsLossLogDataMail = true;
                        argTerminals[i].Transmitter.TotalFlag.IsLossLogData = false;
                        db.InsertDataLossHistory(this.m_data.PC.TbTrn, System.DateTime.Now, argTerminals[i].Transmitter, false);
                        warningrecount++;
                    }
                    else
                    {
                        argTerminals[i].Transmitter.TotalFlag.IsLossLogDataMail = false;
                    }
                    // warningflag is true if at least one terminal is still in loss after this
                    // pass.
                    warningflag = warningflag || argTerminals[i].Transmitter.TotalFlag.IsLossLogData;
                }

                this.ThreadingMonitorEnter();
                // The global flag is set after the monitor has been entered, so it changes
                // together with the m_com calls under the same lock.
                this.m_flag.IsLossLogData = warningflag;
                try
                {
                    if (warningcount > 0)
                    {
                        bool flag = this.m_com.WarningAbnormalityOutput();
                        if (!flag)
                        {
                            return false;
                        }
                    }
                    // A release is sent only when some terminals recovered and none are still in
                    // loss. Example: one terminal cleared and another still flagged sends no
                    // release.
                    if ((warningrecount > 0) && !warningflag)
                    {
                        bool flag2 = this.m_com.WarningAbnormalityRelease();
                        if (!flag2)
                        {
                            return false;
                        }
                    }
                    if ((warningcount > 0) || (warningrecount > 0))
                    {
                        // The loss notice goes to the first receiver whenever any terminal changed
                        // state in either direction.
                        this.SendDataLoss(this.m_data.PC, this.m_data.Receivers[0], argTerminals);
                    }
                }
                finally
                {
                    this.ThreadingMonitorExit();
                }
            }
            catch (Exception exception)
            {
                this.m_debug.DebugLog(exception);
            }
            finally
            {
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    this.Refresh();
                }));
                // Runs in the finally block, so the lists are redrawn even when the check failed
                // or returned early.
                this.UpdateItiran(isterminalcount);
                this.UpdateDataRead(isterminalcount);
                db.Dispose();
                argTerminals = new ExTreeNode[0];
                this.m_com.DebugText("\r\n\r\n全端末のデータ欠損情報更新終了\r\n\r\n");
            }
            return true;
        }

        /// <summary>
        /// Decides whether one terminal is in loss, based on how many sampling intervals have
        /// passed from dt to PC.BaseTime. The return value becomes the terminal's IsLossLogData. On
        /// a state change the mail flag is set, a history row is written (true for a new loss,
        /// false for a release) and the matching counter is increased.
        /// </summary>
        private bool DataLossCheck(ExTreeNode terminal, DateTime dt, ref int warningcount, ref int warningrecount)
        {
            LogDataDb db = new LogDataDb();
            DateTime baseTime = this.m_data.PC.BaseTime;
            TimeSpan span = (TimeSpan)(baseTime - dt);
            int totalSec = terminal.LogData.LastSampling.TotalSec;
            // A zero interval, which would divide by zero, or a dt more than one second later than
            // BaseTime is treated as no loss.
            if ((totalSec == 0) || (span.TotalSeconds <= -1.0))
            {
                if (terminal.Transmitter.TotalFlag.IsLossLogData)
                {
                    terminal.Transmitter.TotalFlag.IsLossLogDataMail = true;
                    db.InsertDataLossHistory(this.m_data.PC.TbTrn, System.DateTime.Now, terminal.Transmitter, false);
                    warningrecount++;
                }
                else
                {
                    terminal.Transmitter.TotalFlag.IsLossLogDataMail = false;
                }
                return false;
            }
            // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
            // number. Example: a 3600 s span with a 60 s interval gives 60, and 90 s / 60 s = 1.5
            // gives 2.
            terminal.Transmitter.TotalFlag.LogDataElapsedNum = Convert.ToInt32((double)(span.TotalSeconds / ((double)totalSec)));
            // A loss is reported while the count lies in the window (16000 − DataLoss, 16000];
            // 0x3e81 is 16001. Example: DataLoss 100 reports counts 15901 to 16000, and any higher
            // count counts as no loss.
            if ((terminal.Transmitter.TotalFlag.LogDataElapsedNum > (16000 - this.m_data.PC.DataLoss)) && (terminal.Transmitter.TotalFlag.LogDataElapsedNum < 0x3e81))
            {
                // Only the change from no loss to loss writes history and raises warningcount. A
                // terminal that is already in loss just has its mail flag cleared.
                if (!terminal.Transmitter.TotalFlag.IsLossLogData)
                {
                    terminal.Transmitter.TotalFlag.IsLossLogDataMail = true;
                    db.InsertDataLossHistory(this.m_data.PC.TbTrn, System.DateTime.Now, terminal.Transmitter, true);
                    warningcount++;
                }
                else
                {
                    terminal.Transmitter.TotalFlag.IsLossLogDataMail = false;
                }
                return true;
            }
            if (terminal.Transmitter.TotalFlag.IsLossLogData)
            {
                terminal.Transmitter.TotalFlag.IsLossLogDataMail = true;
                db.InsertDataLossHistory(this.m_data.PC.TbTrn, System.DateTime.Now, terminal.Transmitter, false);
                warningrecount++;
            }
            else
            {
                terminal.Transmitter.TotalFlag.IsLossLogDataMail = false;
            }
            return false;
        }

        /// <summary>
        /// Exports the last day of data to CSV once per matching minute. Two flags work as a small
        /// state machine over repeated calls: the matching minute sets m_isautocsvstart, a later
        /// minute that does not match sets m_isonecsv again, and the next call with both flags set
        /// does the export and clears both. As a result, a minute that repeats after an export does
        /// not export a second time. Always returns true.
        /// </summary>
        private bool CSVAutoSave()
        {
            DateTime baseTime = this.m_data.PC.BaseTime;
            if (this.m_isautocsvstart && this.m_isonecsv)
            {
                // While another background save, an import, an export or an automatic log
                // collection is running, the flags stay set, so the export is tried again on the
                // next call.
                if (m_mdbopr.IsBackGroundSaveLogData || p_IsImport || p_IsExport || m_isautologcollected)
                {
                    return true;
                }
                this.m_isautocsvstart = false;
                this.m_isonecsv = false;
                ExTreeNode[] terminals = this.m_data.Terminals;
                // With no terminals the flags are already cleared, so no export happens until the
                // next matching minute.
                if (terminals.Length <= 0)
                {
                    return true;
                }
                PCData data = this.m_data.PC;
                // The period is the 24 hours ending at the time of day of dtCSVEnd on BaseTime's
                // date. Example: end time 08:00 exports from 08:00 the day before to 08:00 on that
                // date.
                DateTime time2 = baseTime.Date + data.dtCSVEnd.TimeOfDay;
                DataBaseData data2 = new DataBaseData();
                data2.p_dtStart = time2.AddDays(-1.0);
                data2.p_dtEnd = time2;
                data2.p_Terminals = (ExTreeNode[])terminals.Clone();
                this.m_mdbopr.PeriodAllData(data2);
                DataTable tb = data2.p_TableSQL;
                if (tb.Rows.Count != 0)
                {
                    this.CSVAutoStatus(false);
                    // A missing output folder skips the file without a message, but the status
                    // text is still set and cleared.
                    if (Directory.Exists(data.CsvAutoPath))
                    {
                        this.m_frm.CsvExport.p_data = this.m_data;
                        // The file name is the local time in the form yyyyMMddHHmmss. A message is
                        // shown only when WriteCSV returns a non-empty string.
                        string _message = this.m_frm.CsvExport.WriteCSV(this.m_data.PC.CsvAutoPath + @"/" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv", tb, terminals, data, false);
                        if (_message != string.Empty)
                        {
                            this.BeginInvoke(new MethodInvoker(delegate
                            {
                                this.m_msg.MessageShowDefault1(null, _message, "自動CSV出力", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }));
                        }
                    }
                    this.CSVAutoStatus(true);
                }
            }
            else if ((baseTime.Hour == this.m_data.PC.CSVAutoSaveTime.Hour) && (baseTime.Minute == this.m_data.PC.CSVAutoSaveTime.Minute))
            {
                this.m_isautocsvstart = true;
            }
            else if (!this.m_isonecsv)
            {
                this.m_isautocsvstart = false;
                this.m_isonecsv = true;
            }
            return true;
        }

        /// <summary>
        /// Sets the status bar text on the UI thread through BeginInvoke, so it can be called from
        /// worker threads. false shows the busy text and true clears it.
        /// </summary>
        private void CSVAutoStatus(bool enable)
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                string str = "CSV自動出力中";
                if (enable)
                {
                    this.statuslabel4.Text = string.Empty;
                }
                else
                {
                    this.statuslabel4.Text = str;
                }
            }));
        }

        /// <summary>
        /// Takes the lock on the form instance, waiting up to 0x13880 ms (80 seconds). isWatch is
        /// set before the wait and cleared again in ThreadingMonitorExit, so a caller must always
        /// follow it with ThreadingMonitorExit, usually in a finally block.
        /// </summary>
        public void ThreadingMonitorEnter()
        {
            this.m_counter.isWatch = true;
            Monitor.TryEnter(this, 0x13880);
        }

        public void ThreadingMonitorExit()
        {
            Monitor.Exit(this);
            this.m_counter.isWatch = false;
        }

        /// <summary>
        /// Creates the database tables on a background thread and pumps window messages every 10 ms
        /// until the worker clears IsDBTableCreate. Always returns true, so it depends on
        /// NewSqlServerDBCreate clearing that flag.
        /// </summary>
        private bool InitTableCheck()
        {
            LogDataDb db = new LogDataDb();
            db.IsDBTableCreate = true;
            Thread createThread = new Thread(new ThreadStart(db.NewSqlServerDBCreate));
            createThread.IsBackground = true;
            createThread.Start();
            while (db.IsDBTableCreate)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Loads the settings at startup. When UseDB is 0, it records the start in the operation
        /// history, registers three units with their numbers (paired by index in the two arrays)
        /// and copies the settings, timeout, security and group data from the database. Otherwise
        /// it connects to the MDB and checks its tables. On an exception it logs it, shows it with
        /// its stack trace and returns false.
        /// </summary>
        private bool InitGetDBData()
        {
            try
            {
                using (LogDataDb db = new LogDataDb())
                {
                    db.UseDB = this.m_data.UseDB;
                    if (this.m_data.UseDB == 0)
                    {
                        db.InsertOperationHistory("N/A", string.Empty, "アプリケーションの起動/終了", "アプリケーションの起動", "");
                        string[] units = new string[] { "℃", "%RH", "V" };
                        int[] unitNumbers = new int[] { 1, 0, 3 };
                        for (int i = 0; i < units.Length; i++)
                        {
                            db.InsertUnitList(units[i], unitNumbers[i]);
                        }
                        db.GetALLSettingData();
                        this.m_data.PC = db.Data.PC;
                        this.m_data.PC.DBTimeOut = db.DBTimeOut;
                        this.m_data.Security = db.Data.Security;
                        this.m_data.Group = db.Data.Group;
                    }
                    else
                    {
                        db.ConnectionMDB();
                        db.TableCheck(this.m_data.PC.DEFAULT_SETTINGPATH);
                    }
                }
            }
            catch (Exception exception)
            {
                this.m_debug.DebugLog("InitGetDBData", exception);
                this.m_msg.MessageShowDefault1(this, "起動時エラー\r\n" + exception.Message + "\r\n\r\n" + exception.StackTrace, "ワイヤレスウォッチャ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prepares the settings and database according to startmode when UseDB is 0. Mode 0 runs
        /// the wizard defaults with no existing MDB. Mode 1 reads the saved settings files if they
        /// exist. Mode 2 restores from a backup file. Any other mode returns false. When UseDB is
        /// not 0, it reads the PC settings from the files and runs the wizard only if the stored
        /// IsWizard is true.
        /// </summary>
        private bool InitProcess(frmStartWait _frmstart, int startmode, string restorefilepath)
        {
            SettingData setting = new SettingData();
            LogDataDb db = new LogDataDb();
            try
            {
                this.m_data.ReceiverIndex = 0;
                this.m_data.PC.IsWizard = true;
                setting.CreateFolder();
                if (this.m_data.UseDB == 0)
                {
                    switch (startmode)
                    {
                        case 0:
                        case 1:
                            if (startmode == 0)
                            {
                                db.IsMDBExist = false;
                                if (!this.InitWizard(this.m_data))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                _frmstart.p_Message = "アプリケーションソフトを起動しています";
                                db.IsMDBExist = true;
                                // Without saved settings files, IsMDBExist stays true and m_data
                                // keeps the PC data it already holds.
                                if (setting.IsFileCheck)
                                {
                                    this.m_data.PC = setting.ReadPCData();
                                    this.m_data.Group = setting.ReadGroupData();
                                    _frmstart.p_Message = "アプリケーションソフトをアップデートしています";
                                    db.IsMDBExist = db.LogFileCheck(this.m_data.PC.DEFAULT_SETTINGPATH, true);
                                }
                            }
                            db.Data = this.m_data;
                            db.IsUpdateStartStop = true;
                            // ChangeDataBase runs on a background thread while this loop pumps
                            // messages every 10 ms. It waits until the worker clears
                            // IsUpdateStartStop, and _frmstart shows the status text meanwhile.
                            Thread changeThread = new Thread(new ThreadStart(db.ChangeDataBase));
                            changeThread.IsBackground = true;
                            changeThread.Start();
                            while (db.IsUpdateStartStop)
                            {
                                Application.DoEvents();
                                Thread.Sleep(10);
                            }
                            _frmstart.p_Message = "アプリケーションソフトを起動しています";
                            break;

                        case 2:
                            Thread restoreThread = new Thread(new ParameterizedThreadStart(this.SystemRestoreDB));
                            this.m_IsRestore = true;
                            // The restore thread clears m_IsRestore in its finally block, which
                            // ends the wait below. Success is read from m_IsRestoreOK only after
                            // that.
                            restoreThread.Start(restorefilepath);
                            _frmstart.p_Message = "バックアップファイルから復元しています";
                            while (this.m_IsRestore)
                            {
                                Application.DoEvents();
                                Thread.Sleep(10);
                            }
                            if (!this.m_IsRestoreOK)
                            {
                                MessageBox.Show("選択されたバックアップファイルは復元できません。\r\n他のファイルを選択して下さい。", "バックアップファイルからの復元", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                return false;
                            }
                            _frmstart.p_Message = "アプリケーションソフトを起動しています";
                            break;

                        default:
                            return false;
                    }
                }
                else
                {
                    // In this branch, the PC data read from the files replaces the object whose
                    // IsWizard was set to true above.
                    this.m_data.PC = setting.ReadPCData();
                    if (this.m_data.PC.IsWizard)
                    {
                        this.m_data.PC.IsWizard = false;
                        if (!this.InitWizard(this.m_data))
                        {
                            return false;
                        }
                    }
                    this.m_data.Group = setting.ReadGroupData();
                }
            }
            catch (Exception exception)
            {
                this.m_msg.MessageShowDefault1(this, "起動時エラー\r\n" + exception.Message + "\r\n\r\n" + exception.StackTrace, "ワイヤレスウォッチャ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrypts the chosen backup into a temporary .bak file named by the current time under
        /// the settings path, restores the database from it and reports the result in
        /// m_IsRestoreOK. If an exception is thrown, m_IsRestoreOK is not assigned here and keeps
        /// its earlier value.
        /// </summary>
        private void SystemRestoreDB(object restorefilepath)
        {
            clsCommonKey commonKey = new clsCommonKey();
            string backupPath = this.m_data.PC.DEFAULT_SETTINGPATH + "/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
            try
            {
                using (LogDataDb db = new LogDataDb())
                {
                    string key = LogDataDb.PasswardSQLServer;
                    if (!commonKey.DecryptFile(restorefilepath.ToString(), backupPath, key))
                    {
                        this.m_IsRestoreOK = false;
                        return;
                    }
                    if (!db.RestoreDB(backupPath))
                    {
                        this.m_IsRestoreOK = false;
                        return;
                    }
                    this.m_IsRestoreOK = true;
                }
            }
            catch (Exception exception)
            {
                this.m_debug.DebugLog("SystemRestoreDB", exception);
            }
            finally
            {
                // The temporary file is removed in every outcome. m_IsRestore is cleared last, so
                // InitProcess reads m_IsRestoreOK only after the restore has finished.
                if (File.Exists(backupPath))
                {
                    FileInfo backupFile = new FileInfo(backupPath);
                    backupFile.Delete();
                }
                this.m_IsRestore = false;
            }
        }

        /// <summary>
        /// Replaces the PC and group settings with defaults, keeping only the transmitter name from
        /// the current PC data, and resets the application Settings. The defaults are written to
        /// the settings files only when UseDB is 1. Any exception makes it return false.
        /// </summary>
        private bool InitWizard(GlobalData data)
        {
            try
            {
                PCData pc = new PCData();
                pc.Interface = "USB";
                pc.LogCycle = "収集なし";
                pc.LogDay = 1;
                pc.LogTime = DateTime.Parse("1900/01/01 00:00:00");
                pc.IsWarningFlush = true;
                pc.IsWarningMail = false;
                pc.MailInterval = 0;
                pc.ClockSync = true;
                pc.SerialPort = "COM1";
                pc.BaudRate = 115200;
                pc.SntpPrimary = "time.nist.gov";
                pc.SntpSecondary = "time.windows.com";
                pc.SmtpServer = string.Empty;
                pc.SmtpPort = 25;
                pc.PopbeforeSmtp = false;
                pc.PopServer = string.Empty;
                pc.PopUserID = string.Empty;
                pc.PopPassword = string.Empty;
                pc.PopPort = 110;
                pc.TransmitterName = data.PC.TransmitterName;
                pc.AutoPort = true;
                // The automatic log time starts one day before now.
                pc.dtLogAutoTime = DateTime.Now.AddDays(-1.0);
                pc.MonitorMail = "送信なし";
                Settings.Default.Reset();
                SettingData setting = new SettingData();
                data.Group = new GroupData();
                data.PC = pc;
                setting.CreateFolder();
                if (this.m_data.UseDB == 1)
                {
                    setting.WritePCData(pc);
                    setting.WriteAutoLogTime(pc);
                    setting.WriteGroupData(data.Group);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// str is always empty, so the caption is the fixed title followed by m_strversion.
        /// </summary>
        public void Title()
        {
            string str = string.Empty;
            this.Text = "ワイヤレスウォッチャ アプリケーションソフト" + str + this.m_strversion;
        }

        /// <summary>
        /// Starts a System.Threading.Timer that calls tmrWatch_Tick at once and then every 100 ms
        /// on thread-pool threads, not on the UI thread.
        /// </summary>
        public void StartSystem()
        {
            TimerCallback callback = new TimerCallback(this.tmrWatch_Tick);
            this.m_tmrWatch = new System.Threading.Timer(callback, null, 0, 100);
        }

        /// <summary>
        /// Closes the open forms and then disposes the watch timer. This must only be called after
        /// StartSystem, which creates m_tmrWatch.
        /// </summary>
        public void StopSystem()
        {
            this.AllFormClose();
            this.m_tmrWatch.Dispose();
        }

        /// <summary>
        /// Removes the decimal point from the value's default string and reads the digits as one
        /// number. If that number is 50001 the result is "OR"; otherwise the value is formatted
        /// with dec decimal places, followed by the unit and "・Day". Example: 5000.1 and 500.01
        /// both become 50001 and show "OR".
        /// </summary>
        public string ParametersChangeAdd(float value, short dec, string unit)
        {
            long number = Convert.ToInt64(value.ToString().Replace(".", ""));
            string str = string.Empty;
            if (number == 50001)
            {
                str = "OR";
            }
            else
            {
                string format = string.Empty;
                switch (dec)
                {
                    case 1:
                        format = "0.0";
                        break;
                    case 2:
                        format = "0.00";
                        break;
                    case 3:
                        format = "0.000";
                        break;
                    // A dec outside 1 to 3 uses an empty format, so the value's general format is
                    // used.
                    default:
                        format = string.Empty;
                        break;
                }
                str = value.ToString(format) + unit + "・Day";
            }
            return str;
        }

        /// <summary>
        /// Rounds the value to an int and maps the special codes to fixed marks: 32767 to up
        /// arrows, 32769 to down arrows, 32764–32766 to "ERR", 32771 to "---", and 32763 or 65536
        /// to "***". Any other value is shown in its default format followed by the unit.
        /// </summary>
        public string ParametersChange(float value, string unit)
        {
            int number = Convert.ToInt32(value);
            string str = string.Empty;
            switch (number)
            {
                case 32767:
                    str = "↑↑↑";
                    break;
                case 32769:
                    str = "↓↓↓";
                    break;
                case 32764:
                case 32765:
                case 32766:
                    str = "ERR";
                    break;
                case 32771:
                    str = "---";
                    break;
                case 32763:
                case 65536:
                    str = "***";
                    break;
                default:
                    str = value.ToString() + unit;
                    break;
            }
            return str;
        }

        /// <summary>
        /// Maps the same codes as the two-argument overload, but matches the digits left after the
        /// decimal point is removed, so 3276.7 also shows the up arrows. 65536 is not mapped here.
        /// Other values get dec decimal places. On an exception it logs it and returns an empty
        /// string.
        /// </summary>
        public string ParametersChange(float value, short dec, string unit)
        {
            string str = string.Empty;
            try
            {
                int number = Convert.ToInt32(value.ToString().Replace(".", ""));
                switch (number)
                {
                    case 32767:
                        str = "↑↑↑";
                        break;
                    case 32769:
                        str = "↓↓↓";
                        break;
                    case 32764:
                    case 32765:
                    case 32766:
                        str = "ERR";
                        break;
                    case 32771:
                        str = "---";
                        break;
                    case 32763:
                        str = "***";
                        break;
                    default:
                        string format = string.Empty;
                        switch (dec)
                        {
                            case 1:
                                format = "0.0";
                                break;
                            case 2:
                                format = "0.00";
                                break;
                            case 3:
                                format = "0.000";
                                break;
                            default:
                                format = string.Empty;
                                break;
                        }
                        str = value.ToString(format) + unit;
                        break;
                }
            }
            catch (Exception exception)
            {
                this.m_debug.DebugLog(exception);
            }
            return str;
        }

        public int ReceiverVersion
        {
            get
            {
                return this.m_com.Version;
            }
        }

        /// <summary>
        /// True only when the receiver version is 1 and type is 16 or higher.
        /// </summary>
        public bool AllVersion1IDCheck(int type)
        {
            bool result = false;
            if ((this.m_com.Version == 1) && (type >= 16))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Walks from the terminal up through its parents and returns 1 if the receiver version is
        /// 1 or any node it visits has a transmitter version of 1 or lower; otherwise it returns 2.
        /// The walk stops without checking the parent when that parent is missing or its ImageIndex
        /// is not 2. Example: a version 2 terminal whose parent has ImageIndex 2 and version 1
        /// gives 1.
        /// </summary>
        public int RootVersionCheck(ExTreeNode terminal)
        {
            int version = 2;
            ExTreeNode node = terminal;
            while (node != null)
            {
                int transmitterVersion = node.Transmitter.Version;
                if ((this.m_com.Version == 1) || (transmitterVersion <= 1))
                {
                    version = 1;
                    break;
                }
                node = (ExTreeNode)node.Parent;
                if ((node != null) && (node.ImageIndex != 2))
                {
                    break;
                }
            }
            return version;
        }

        /// <summary>
        /// Shows the comment dialog as modal over frm, with input limited to CH1UPUP characters.
        /// Returns null unless the user confirms with OK.
        /// </summary>
        public string CommentForm(Form frm)
        {
            frmCommentForm form = new frmCommentForm();
            form.CommentTitle = "コメント";
            form.CommentLabel = "操作履歴に記録されるメッセージを入力できます";
            form.CommentTextLength = CH1UPUP;
            DialogResult result = form.ShowDialog(frm);
            if (result != DialogResult.OK)
            {
                return null;
            }
            return form.CommentValue;
        }

        /// <summary>
        /// Applies new PC and group settings and rebuilds the labels of the first receiver and all
        /// of its descendant nodes as the hexadecimal ID, a newline and the name; example: ID 255
        /// gives "FF\n" followed by the name. It then checks or releases loss warnings and redraws
        /// the tree and lists.
        /// </summary>
        public void PCSettingComplete(GlobalData _data)
        {
            this.m_nodPC.PC = _data.PC;
            this.m_data.Group = _data.Group;
            ExTreeNode[] receivers = this.m_data.Receivers;
            ArrayList nodes = new ArrayList();
            if (receivers.Length > 0)
            {
                ExTreeNode receiverNode = receivers[0];
                dsLogData.受信器設定Row[] receiverRows = (dsLogData.受信器設定Row[])this.m_nodPC.PC.TbRcv.Select("受信器ID = '" + receiverNode.Receiver.ID.ToString() + "'");
                if (receiverRows.Length > 0)
                {
                    receiverNode.Tag = receiverNode.Receiver.ID.ToString("X") + "\n" + receiverRows[0].受信器名称;
                }
                nodes = this.m_data.GetAllNodes(receiverNode.Nodes);
            }
            if (nodes.Count > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    ExTreeNode node = nodes[i] as ExTreeNode;
                    string name = string.Empty;
                    int groupNo = 1;
                    dsLogData.送信器設定Row[] transmitterRows = (dsLogData.送信器設定Row[])this.m_nodPC.PC.TbTrn.Select("送信器ID = '" + node.Transmitter.ID.ToString() + "'");
                    // A transmitter that has no row in the table gets an empty name and group 1.
                    if (transmitterRows.Length > 0)
                    {
                        name = transmitterRows[0]["送信器名称"].ToString();
                        groupNo = Convert.ToInt32(transmitterRows[0]["グループ番号"]);
                    }
                    node.Transmitter.Name = name;
                    node.Transmitter.GroupNo = groupNo;
                    node.Tag = node.Transmitter.ID.ToString("X") + "\n" + name;
                }
            }
            this.m_data.PC = this.m_nodPC.PC;
            this.m_com.PC = this.m_nodPC.PC;
            this.m_tree.p_data = this.m_data;
            // When a watch error is set, the terminal and receiver arrays are emptied and the
            // method returns before the loss check and the redraw.
            if (this.m_isWatchError)
            {
                this.m_data.Terminals = new ExTreeNode[0];
                _data.Terminals = new ExTreeNode[0];
                _data.Receivers = new ExTreeNode[0];
                return;
            }
            _data.Terminals = this.m_data.Terminals;
            _data.Receivers = this.m_data.Receivers;
            // The alarm check runs only when a loss limit is set and terminals exist; otherwise
            // all loss flags are released.
            if ((this.m_data.PC.DataLoss > 0) && (_data.Terminals.Length > 0))
            {
                this.LogDataLossWarningAlarm(false);
            }
            else
            {
                this.LogDataLossRelease(this.m_data.Terminals);
            }
            this.treeNetwork.Refresh();
            this.UpdateItiran(false);
            this.UpdateDataRead(false);
        }

        /// <summary>
        /// Group numbers 1 to 6 map to their names. Any other number falls back to the name of
        /// group 1.
        /// </summary>
        public string GetGroupName(int groupnum)
        {
            string name = string.Empty;
            switch (groupnum)
            {
                case 1:
                    name = this.m_data.Group.GroupName1;
                    break;
                case 2:
                    name = this.m_data.Group.GroupName2;
                    break;
                case 3:
                    name = this.m_data.Group.GroupName3;
                    break;
                case 4:
                    name = this.m_data.Group.GroupName4;
                    break;
                case 5:
                    name = this.m_data.Group.GroupName5;
                    break;
                case 6:
                    name = this.m_data.Group.GroupName6;
                    break;
                default:
                    name = this.m_data.Group.GroupName1;
                    break;
            }
            return name;
        }

        /// <summary>
        /// Checks the free space on the drive of the default settings path. At 104857600 bytes (100
        /// MiB) or less, it shows a stop message, sets m_isharddisk, closes the forms, locks the
        /// menus except Exit and returns false. At 1 GiB or less it only shows a warning. If the
        /// drive root is missing or the drive is not ready, it returns true and leaves m_isharddisk
        /// unchanged.
        /// </summary>
        public bool HardDiskCheck(Form frm)
        {
            PCData pc = new PCData();
            string root = Path.GetPathRoot(pc.DEFAULT_SETTINGPATH);
            if (Directory.Exists(root))
            {
                string caption = "ワイヤレスウォッチャ";
                DriveInfo drive = new DriveInfo(root);
                if (drive.IsReady)
                {
                    if (drive.TotalFreeSpace <= 104857600L)
                    {
                        this.m_msg.MessageShowDefault1(frm, "ハードディスクの空き容量が100MB以下になりました。\r\nワイヤレスウォッチャを停止します。\r\nハードディスクの空き容量を確保して下さい。", caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.m_isharddisk = true;
                        this.AllFormClose();
                        this.UserALLLockorUnlock(false);
                        this.終了ToolStripMenuItem.Enabled = true;
                        return false;
                    }
                    if (drive.TotalFreeSpace <= 1073741824L)
                    {
                        this.m_msg.MessageShowDefault1(frm, "ハードディスクの空き容量が少なくなっています。\r\nハードディスクの空き容量を確保して下さい。", caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    this.m_isharddisk = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the database size with limits chosen by the SQL Server version string. Any
        /// version not listed gets very high limits, so in practice it never warns. Reaching the
        /// limit always shows a message; reaching the warning size shows one only when isstart is
        /// true. Always returns true.
        /// </summary>
        public bool SQLDBCheck(Form frm, bool isstart)
        {
            LogDataDb db = new LogDataDb();
            string caption = "ワイヤレスウォッチャ";
            string version = db.SQLServerVersion();
            float dbSize = db.SqlGetDBSize();
            int limitSize = 3994;
            int warningSize = CH2UPDEV;
            string limitText = "4G";
            if ((version == "SQL Server 2012 Express") || (version == "SQL Server 2008"))
            {
                limitSize = 9900;
                warningSize = 9216;
                limitText = "10G";
            }
            else if (version == "SQL Server 2008 Express")
            {
                limitSize = 3994;
                warningSize = CH2UPDEV;
                limitText = "4G";
            }
            else
            {
                limitSize = 10485760;
                warningSize = 10485760;
                limitText = "10T";
            }
            if (dbSize >= limitSize)
            {
                this.m_msg.MessageShowDefault1(frm, "データベースに保存できる容量が少なくなってきました。\r\n「収録データファイルの分割」または「送信器設定削除(収録データ削除)」を行い、データベースに保存できる容量を増やすことをお勧めします。\r\nデータベース容量が" + limitText + "Bに達すると収録データ、操作履歴、警報履歴等が保存できなくなります。", caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if ((dbSize >= warningSize) && isstart)
            {
                this.m_msg.MessageShowDefault1(frm, "データベース容量が増加してきました。\r\nデータベースの容量が増加すると起動、収録データの保存に時間がかかる可能性があります。\r\n「収録データファイルの分割」または「送信器設定削除(収録データ削除)」を行い、データベースに保存できる容量を増やすことをお勧めします。", caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return true;
        }

        /// <summary>
        /// Counts timer ticks in m_UserTimeOut.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.m_UserTimeOut++;
        }

        /// <summary>
        /// Disposes the designer components before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
