/*
 * Types nested in the main menu form: a holder for child form references plus a close flag, a set
 * of counters that advance together, a message filter that resets the form's user timeout on
 * input, and two enums and a delegate declared for the form. The filter writes UserTimeOut and
 * dtUserTimeOut on the form assigned through MenuForm, so that property must be set before the
 * filter receives the messages it handles. Counter starts zeroed; CountZero restores that state
 * and CountUp adds one to most counters.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    /// <remarks>
    /// データベースの止値取得・更新・システムログ出力
    /// ポーリング時間を利用したデータベースへの測定値の保存
    /// 警報・異常のログ出力（データベースに保存）
    /// データベースに登録された端末属性を利用したChNo指定のトレンドグラフ
    /// 4ch以上の端末測定値の入手に対応
    /// （2ch以上の受信機を使い端末内通信確定順位を測定値数に変換して保存する）
    /// Version 1.0.2.0 2013/04/26
    /// </remarks>
    public partial class frmMenu : ctl.BaseForm
    {

        #region "子フォーム情報構造体"

        /// <summary>
        /// 子フォーム情報構造体
        /// </summary>
        public class ChildForm
        {
            /// <summary>
            /// One field per child form, each null until assigned; IsClose starts false.
            /// </summary>
            public frmCsvExport CsvExport;
            public frmItiran Itiran;
            public frmArarmSummary ArarmSummary;
            public frmOpSummary OperationSummary;
            public frmGraph TrendGraph;
            public frmGroupSetting GroupSetting;
            public frmDataRead DataRead;
            public frmPassward Passward;
            public frmExport Export;
            public frmImport Import;
            public frmDataTransfer Transfer;
            public frmDBBackUp DBBackUp;
            public frmMessage Message;
            public frmCommand Command;
            public frmReceiverTime ReceiverTime;
            public frmMonitoring Monitoring;
            public frmMonitoringLog MonitoringLog;
            public frmWarning Warning;
            public frmLogDataText LogDataText;
            public frmTriggerWatch TriggerWatch;
            public frmManualSaveDB ManualSave;
            public frmMailTest MailTest;
            public frmAddDB AddDB;
            public frmLoginStandard LoginStandard;
            public bool IsClose = false;
        }

        #endregion

        #region "カウント用クラス"

        /// <summary>
        /// カウント用クラス
        /// </summary>
        /// <remarks>
        /// デバッグログ
        /// 測定値出力カウント
        /// インスタンス読み出し用フラグの数
        /// 起動監視の確認数
        /// </remarks>
        public class Counter
        {
            /// <summary>
            /// Every counter starts at zero because the constructor calls CountZero.
            /// </summary>
            public int debugCount;
            public int portopenCount;
            public int clockCount;
            public int flagCount;
            public int neardataCount;
            public int infocount;
            public int warningCount;
            public int logwatchcount;
            public int logtriggercount;
            public int logwarningCount;
            public int csvautocount;
            public int userlogoutcount;
            public int userlockcount;
            public bool isWatch = false;

            public Counter()
            {
                CountZero();
            }

            /// <summary>
            /// 再カウント用ゼロ初期化メソッド
            /// </summary>
            /// <remarks>
            /// デバッグログ
            /// 測定値出力カウント
            /// インスタンス読み出し用フラグの数
            /// 起動監視の確認数
            /// </remarks>
            public void CountZero()
            {
                // Resets all thirteen int counters and also clears isWatch, so one call restores
                // the state a new Counter has.
                debugCount = 0;
                portopenCount = 0;
                clockCount = 0;
                flagCount = 0;
                neardataCount = 0;
                infocount = 0;
                warningCount = 0;
                logwatchcount = 0;
                logtriggercount = 0;
                logwarningCount = 0;
                csvautocount = 0;
                userlogoutcount = 0;
                userlockcount = 0;
                isWatch = false;
            }

            /// <summary>
            /// カウントアップメソッド
            /// </summary>
            /// <remarks>
            /// デバッグログ
            /// 測定値出力カウント
            /// インスタンス読み出し用フラグの数
            /// 起動監視の確認数
            /// </remarks>
            public void CountUp()
            {
                // Adds one to every counter except portopenCount; neither portopenCount nor
                // isWatch is touched here.
                debugCount += 1;
                clockCount += 1;
                flagCount += 1;
                neardataCount += 1;
                infocount += 1;
                warningCount += 1;
                logwarningCount += 1;
                logwatchcount += 1;
                logtriggercount += 1;
                csvautocount += 1;
                userlogoutcount += 1;
                userlockcount += 1;
            }
        }

        #endregion

        #region "メッセージフィルタクラス"
        /// <summary>
        /// メッセージフィルタクラス
        /// </summary>
        /// <remarks>
        /// メインフォームのタイムアウトをリセットするかどうかの判定
        /// </remarks>
        public class MessageFilter : IMessageFilter
        {
            /// <summary>
            /// The last-seen pair of 16-bit fields from a 0x200 message's LParam, kept so that a
            /// repeat of the same pair does not reset the timeout.
            /// </summary>
            private frmMenu m_frm;
            private int m_x;
            private int m_y;

            #region "プロパティ"

            /// <summary>
            /// メインフォーム設定
            /// </summary>
            public frmMenu MenuForm
            {
                // Write-only; every timeout reset goes through m_frm, so this must be set before
                // the filter sees a handled message.
                set
                {
                    m_frm = value;
                }
            }

            #endregion

            /// <summary>
            /// メッセージフィルタの内容
            /// </summary>
            /// <param name="m">処理メッセージ引数</param>
            /// <returns>判定結果</returns>
            [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                // LParam is split into two 16-bit fields: one shifted right by CH1DOWNDOWN and
                // then masked, the other masked from the low bits. The timeout is reset and the
                // stored pair updated only when either field differs, so repeated messages with
                // equal values do not count as activity.
                if (m.Msg == System.Convert.ToInt32(0x200))
                {
                    int x = 0, y = 0;
                    x = Convert.ToInt32((m.LParam.ToInt64() >> CH1DOWNDOWN) & System.Convert.ToInt64(0xFFFF));
                    y = Convert.ToInt32((m.LParam.ToInt64() & System.Convert.ToInt64(0xFFFF)));
                    if (x != m_x || y != m_y)
                    {
                        m_frm.UserTimeOut = 0;
                        m_frm.dtUserTimeOut = DateTime.Now;
                        m_x = Convert.ToInt32((m.LParam.ToInt64() >> CH1DOWNDOWN) & System.Convert.ToInt64(0xFFFF));
                        m_y = Convert.ToInt32((m.LParam.ToInt64() & System.Convert.ToInt64(0xFFFF)));
                    }
                }
                // Messages 0x100 and 0x20E reset the timeout unconditionally, with no comparison
                // against earlier values.
                if (m.Msg == System.Convert.ToInt32(0x100) || m.Msg == System.Convert.ToInt32(0x20E))
                {
                    m_frm.UserTimeOut = 0;
                    m_frm.dtUserTimeOut = DateTime.Now;
                }

                // Returning false lets every message continue to its normal destination, so the
                // filter only observes input and never consumes it.
                return false;
            }
        }
        #endregion

        #region "列挙体・デリゲート"

        /// <summary>
        /// 警報種別
        /// </summary>
        private enum Alarm : int
        {
            /// <summary>
            /// Values run from 0 in declared order, so casting an int from 0 to 3 gives Start,
            /// Stop, Report or Release in that order.
            /// </summary>
            Start = 0,
            Stop = 1,
            Report = 2,
            Release = 3,
        }

        /// <summary>
        /// メッセージボックス表示用デリゲート
        /// </summary>
        private delegate DialogResult MessageBoxDelegate(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);

        /// <summary>
        /// 更新種別
        /// </summary>
        public enum UpdateType : int
        {
            /// <summary>
            /// Numbering starts at 1, so default(UpdateType), which is 0, matches no named member.
            /// </summary>
            Tree = 1,
            Group = 2,
        }

        #endregion
    }
}
