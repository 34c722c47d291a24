/*
 * Runs one manual radio test exchange with the transmitters on the route to the selected tree node
 * and shows its progress in a small dialog. When the form is shown it reads the manual flags,
 * waits for any running collection to clear, and writes the route. It then sends a save trigger,
 * polls the flags until collection finishes or times out, and copies the returned transmitter info
 * onto the route nodes. Every call on m_com is wrapped in p_MenuForm.ThreadingMonitorEnter/Exit.
 * The cancel button sets m_cancel, which both polling loops check before returning early.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using AnalysisMD.util.Log;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    public class frmManualCom : ChildForm
    {
        /// <summary>
        /// Status codes that ComStatus maps to label text and colour; WAIT is the initial state,
        /// and COMMUNICATION, COMCOMP or COMTIMEOUT follow from the flag polling.
        /// </summary>
        private const int COMMUNICATION = 1;
        private const int COMTIMEOUT = 2;
        private const int WAIT = 3;
        private const int COMCOMP = 4;

        //属性
        private ExTreeNode m_terminal;
        public ExTreeNode Terminal
        {
            get { return m_terminal; }
            set { m_terminal = value; }
        }

        //属性
        private TotalFlag m_flag;
        public TotalFlag Flag
        {
            get { return m_flag; }
            set { m_flag = value; }
        }

        private int m_terminallevel;
        public int TerminalLevel
        {
            get { return m_terminallevel; }
            set { m_terminallevel = value; }
        }

        /// <summary>
        /// Set only by btnCancel_Click; each polling loop checks it so it can return without
        /// finishing the exchange.
        /// </summary>
        private bool m_cancel;

        private System.ComponentModel.IContainer components = null;
        private TabPage tabPage1;
        private Button btnCancel;
        private ProgressBar progSetting;
        private Label lblStatus;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmManualCom()
        {
            InitializeComponent();
        }


        private void frmManualCom_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uターンまでのマニュアル通信を行う。
        /// </summary>
        private void frmManualCom_Shown(object sender, EventArgs e)
        {
            //起動時処理
            ExTreeNode[] root = GetRootNode(m_terminal);
            // This is cleared again at the end of a successful run and by the cancel button.
            p_MenuForm.p_IsManual = true;
            ComStatus(WAIT);    //通信中にする

            //マニュアル通信用フラグ設定
            p_MenuForm.ThreadingMonitorEnter();
            // Any exception from this first flag read is swallowed, and the code still falls
            // through to the wait loop below.
            try
            {
                if (!m_com.ManualFlagRead(m_flag))
                {
                    p_MenuForm.WatchComError();
                    //タイムアウト？
                    return;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                p_MenuForm.ThreadingMonitorExit();
            }
            // Waits in 100 ms steps, pumping UI messages so the cancel button still works, until
            // the collect flag is clear before a new route is written.
            while (m_flag.IsManualCollect)
            {
                if (m_cancel) return;
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }

            p_MenuForm.ThreadingMonitorEnter();
            try
            {
                //ルート情報設定
                Boolean newModel = false;
                // Picks the route write variant: it stops at the first transmitter whose ID bits
                // 16 to 23 are 16 or more, and this test is made only when m_com.Version is 1. For
                // example, ID 0x00100000 gives id 0x10 = 16, so the EEPROM write is used.
                for (int i = 0; i < root.Length; i++)
                {
                    if (m_com.Version == 1)
                    {
                        var id = (root[i].Transmitter.ID >> 16) & 0xFF;
                        if (id >= 16)
                        {
                            newModel = true;
                            break;

                        }
                    }
                }

                if (!newModel)
                {
                    if (!m_com.ManualRootingWrite(root))
                    {
                        p_MenuForm.WatchComError();
                        //タイムアウト？
                        return;
                    }
                }
                else
                {
                    if (!m_com.ManualRootingWriteEEPROM(root))
                    {
                        p_MenuForm.WatchComError();
                        //タイムアウト？
                        return;
                    }
                }
                //データ保存要求
                if (!m_com.ManualTriggerWrite())
                {
                    p_MenuForm.WatchComError();
                    //タイムアウト？
                    return;
                }

                //フラグ設定
                if (!m_com.ManualFlagRead(m_flag))
                {
                    p_MenuForm.WatchComError();
                    //タイムアウト？
                    return;
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("マニュアル通信", ex);
            }
            finally
            {
                p_MenuForm.ThreadingMonitorExit();
            }

            //通信終了待機
            if (!ManualFlagWait()) return;


            p_MenuForm.ThreadingMonitorEnter();
            //送信器情報読込み
            List<TransmitterInfo[]> list = new List<TransmitterInfo[]>();
            try
            {
                if (!m_com.ComManualInfoRead(list))
                {
                    p_MenuForm.WatchComError();
                    //タイムアウト？
                    return;
                }
            }
            finally
            {
                p_MenuForm.ThreadingMonitorExit();
            }
            // Only the first array of the read result is used, and its entries are matched to
            // route nodes by position, so info[i] belongs to root[i].
            TransmitterInfo[] info = list[0];

            //正常？送信器情報表示
            for (int i = 0; i < root.Length; i++)
            {
                root[i].Info = info[i];
            }
            p_MenuForm.treeNetwork.Refresh();

            //finish
            p_MenuForm.p_IsManual = false;
            // After a completed run the same button acts as a close button, through
            // btnCancel_Click.
            btnCancel.Text = "閉じる";
        }

        /// <summary>
        /// マニュアル通信完了待機
        /// </summary>
        /// <returns>正常：true タイムアウト：false</returns>
        private Boolean ManualFlagWait()
        {
            //早い順に呼出しると例外が発生するため
            //digiRF化: 200 to 5
            int CorrectionValue_Time = 5;

            // The expected duration in seconds is a base of 5 plus an amount for the terminal
            // level. For example, level 3 gives 5 + 500 = 505, and levels outside 1 to 7 keep 5.
            // This value becomes the progress bar maximum.
            switch (m_terminallevel)
            {
                case 1: CorrectionValue_Time += (110); break;
                case 2: CorrectionValue_Time += (360); break;
                case 3: CorrectionValue_Time += (500); break;  // 工事中モードタイム
                case 4: CorrectionValue_Time += (585); break;
                case 5: CorrectionValue_Time += (725); break;
                case 6: CorrectionValue_Time += (810); break;
                case 7: CorrectionValue_Time += (895); break;
                default: break;
            }

            // comTimer counts whole seconds, so the loop gives up after more than 3600 seconds of
            // polling, whatever the flags show.
            int timeoutmsec = 3600;
            int status = 0;

            progSetting.Maximum = CorrectionValue_Time;
            progSetting.Minimum = 0;
            progSetting.Value = 0;
            progSetting.Step = 1;

            DateTime dtTimeout = DateTime.Now;
            dtTimeout.AddSeconds(CorrectionValue_Time + 30);

            DateTime dtFin = DateTime.Now;
            dtFin.AddSeconds(CorrectionValue_Time);

            // watchProg starts only once collection is seen in state 0, so the bar stays at 0
            // until then. watchCom starts now and bounds the whole wait.
            Stopwatch watchProg = new Stopwatch();  //プログレスバーの経過時間測定用
            Stopwatch watchCom = new Stopwatch();   //通信時間測定用
            watchCom.Start();

            while (true)
            {
                int progTimer = (int)watchProg.ElapsedMilliseconds / 1000;
                // Elapsed seconds are clamped into the bar's range. Past the expected duration the
                // bar just stays where it is instead of throwing on an out-of-range Value.
                if ((progTimer <= CorrectionValue_Time) && (0 <= progTimer))
                {
                    progSetting.Value = progTimer;
                }

                int comTimer = (int)watchCom.ElapsedMilliseconds / 1000;
                if (comTimer > timeoutmsec)
                {
                    p_Com.DebugText("\r\n---設定PCTimeOut---\r\n");
                    ComStatus(COMTIMEOUT);
                    progSetting.Value = 0;
                    return false;
                }

                // A three-state poll. State 0 waits for the collect flag to rise, state 1 waits
                // for it to fall or for the timeout flag, and state 2 ends the loop.
                switch (status)
                {
                    case 0:
                        DateTime dt = DateTime.Now;
                        dt.AddSeconds(CorrectionValue_Time);
                        if (m_flag.IsManualCollect)
                        {
                            watchProg.Start();
                            ComStatus(COMMUNICATION);
                            status = 1;
                        }
                        break;
                    case 1:
                        // A device-side timeout takes priority over completion and resets the bar.
                        if (m_flag.IsManualTimeout)
                        {
                            ComStatus(COMTIMEOUT);
                            progSetting.Value = 0;
                            return false;
                        }
                        if (!m_flag.IsManualCollect && !m_flag.IsManualTimeout)
                        {
                            ComStatus(COMCOMP);
                            status = 2;
                        }
                        break;
                    case 2:
                    default:
                        break;
                }
                if (status == 2) break;
                // Cancel is checked after the state step, so a completion seen in the same pass
                // still wins.
                if (m_cancel) return false;
                Application.DoEvents();
                Thread.Sleep(100);
            }
            // On success the bar is forced to full, even if the exchange finished before the
            // expected duration.
            progSetting.Value = CorrectionValue_Time;

            return true;
        }

        /// <summary>
        /// 通信状態表示
        /// </summary>
        /// <param name="index">1:通信中 2:通信タイムアウト 3:通信待機中 4:通信完了</param>
        private void ComStatus(int index)
        {
            // Any other index clears the text and sets a white background.
            switch (index)
            {
                case COMMUNICATION:
                    lblStatus.Text = "通信中";
                    lblStatus.BackColor = Color.Orange;
                    break;
                case COMTIMEOUT:
                    lblStatus.Text = "通信タイムアウト";
                    lblStatus.BackColor = Color.Yellow;
                    break;
                case WAIT:
                    lblStatus.Text = "通信待機中";
                    lblStatus.BackColor = Color.White;
                    break;
                case COMCOMP:
                    lblStatus.Text = "通信完了";
                    lblStatus.BackColor = Color.DodgerBlue;
                    break;
                default:
                    lblStatus.Text = string.Empty;
                    lblStatus.BackColor = Color.White;
                    break;
            }
        }

        /// <summary>
        /// 中止ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_cancel = true;
            p_MenuForm.p_IsManual = false;

            // Only version 2 sends an explicit cancel trigger, under the same lock as the other
            // calls. Other versions just stop polling and close.
            if (m_com.Version == 2)
            {
                p_MenuForm.ThreadingMonitorEnter();
                try
                {
                    m_com.CancelTrigger(0x40);
                }
                finally
                {
                    p_MenuForm.ThreadingMonitorExit();
                }
            }

            //no use DoEvents
            Close();
        }

        //ルート上の送信器リストを取得
        private ExTreeNode[] GetRootNode(ExTreeNode node)
        {
            ArrayList nodelist = new ArrayList();
            // The list comes from m_data in route order, and the resulting array keeps that order
            // for the index-based pairing with transmitter info.
            nodelist = m_data.GetRootNode(node);

            ExTreeNode[] root = new ExTreeNode[nodelist.Count];
            for (int i = 0; i < nodelist.Count; i++)
            {
                // An entry that is not an ExTreeNode becomes null in the array.
                root[i] = nodelist[i] as ExTreeNode;
            }
            return root;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With ControlBox false, the button is the only built-in way for the user to close the
        /// dialog. The Shown handler, not Load, starts the exchange, so the form is visible before
        /// communication begins.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progSetting = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(977, 607);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "送信器基本設定";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(125, 136);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(119, 33);
            this.btnCancel.TabIndex = 57;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progSetting
            // 
            this.progSetting.Location = new System.Drawing.Point(12, 86);
            this.progSetting.Name = "progSetting";
            this.progSetting.Size = new System.Drawing.Size(341, 34);
            this.progSetting.TabIndex = 58;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.White;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(12, 25);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(341, 34);
            this.lblStatus.TabIndex = 59;
            this.lblStatus.Text = "通信待機中";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmManualCom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(368, 181);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progSetting);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.MaximizeBox = false;
            this.Name = "frmManualCom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "無線テスト通信";
            this.Load += new System.EventHandler(this.frmManualCom_Load);
            this.Shown += new System.EventHandler(this.frmManualCom_Shown);
            this.ResumeLayout(false);
        }
    }
}
