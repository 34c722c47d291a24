/*
 * Holds the startup port setup and the inactivity logout for the menu form. InitPort wires the
 * communication object to this form and to its command and trigger forms. It then opens the port
 * and reads the flags under the communication lock, and a false result or an exception falls
 * through to WatchComError. UserTimeOutWatch runs from the watch tick and compares the idle count
 * with the set minutes; once the limit is reached, it queues the logout onto the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// メニュー画面（アプリケーションの起動・監視で使うメンバ）
    /// </summary>
    public partial class frmMenu : ctl.BaseForm
    {
        #region private メンバ

        /// <summary>
        /// 無操作タイムアウト用のメッセージフィルタ
        /// </summary>
        private MessageFilter m_msgfilter;

        #endregion

        #region 起動処理

        /// <summary>
        /// 受信器のポートを設定し、検出数・未登録数を読み込む
        /// </summary>
        /// <returns>受信器と通信できたか</returns>
        private bool InitPort()
        {
            m_com.p_owner = this;
            m_com.p_frmcom = m_frm.Command;
            m_com.p_frmTrigger = m_frm.TriggerWatch;

            this.ThreadingMonitorEnter();
            try
            {
                // ComFlag runs only after port access succeeds.
                if (ComPortAcsess() && ComFlag())
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InitPort", ex);
            }
            finally
            {
                this.ThreadingMonitorExit();
            }
            WatchComError();
            return false;
        }

        #endregion

        #region 無操作タイムアウト

        /// <summary>
        /// 無操作タイムアウトの確認（操作タイムアウト[分]を過ぎたらログアウトする）
        /// </summary>
        private void UserTimeOutWatch()
        {
            // 操作タイムアウト0、パスワードなし、ログインしていない時は対象外
            if (m_data.Security.TimeOut <= 0 || m_data.PC.Passward == string.Empty || m_data.IsCancelLogin)
            {
                return;
            }
            // The limit is the minutes times 60; a timeout of 10 gives 600.
            if (UserTimeOut < m_data.Security.TimeOut * 60)
            {
                return;
            }
            // Reset before queuing, so later ticks do not queue the logout again.
            UserTimeOut = 0;
            // BeginInvoke moves the control changes onto the form's thread.
            BeginInvoke(new MethodInvoker(() =>
            {
                if (m_tree.p_ChangeCheck)
                {
                    this.ReturnTree();
                }
                this.AllFormCloseStandard();
                this.UserSettingLockorUnlock(false);
                m_data.IsCancelLogin = true;
                this.ログインアウトToolStripMenuItem.Text = "ログイン(&L)";
                statuslabel2.Text = "無操作時間が" + m_data.Security.TimeOut.ToString() + "分を過ぎたのでログアウトしました";
            }));
        }

        #endregion
    }
}
