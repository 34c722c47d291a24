/*
 * Shows the program's message boxes. Fixed messages chosen by the Select enum get their text,
 * caption, icon and buttons from a switch, while the free-form overloads pass their arguments
 * straight through. All paths end in the private Show, which uses the form in p_Ownerform as owner
 * when none is given. When called off that form's thread, Show reruns itself there through Invoke
 * and returns the user's answer. The cross-thread path only works when p_Ownerform holds a live
 * form with a created handle; otherwise the box is shown on the calling thread.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// メッセージボックス表示（定型メッセージと任意メッセージ）
    /// 別スレッドから呼ばれた時は登録した画面のスレッドで表示する
    /// </summary>
    public class Message
    {
        #region 定型メッセージ種別
        /// <summary>
        /// 定型メッセージ種別
        /// </summary>
        public enum Select
        {
            /// <summary>通信の例外応答</summary>
            ComException,
            /// <summary>通信タイムアウト</summary>
            ComError,
            /// <summary>通信のCRCエラー</summary>
            ComCrcError,
            /// <summary>グラフ表示データなし</summary>
            GraphNg3,
            /// <summary>保存完了</summary>
            SaveOK,
            /// <summary>ポート自動検索失敗</summary>
            PortSearchError,
            /// <summary>収録データ保存失敗</summary>
            LogSaveNG,
            /// <summary>送信器のトリガ失敗</summary>
            ComTrigger,
            /// <summary>収録間隔変更の確認</summary>
            ChangeSampling,
            /// <summary>送信器設定書込みの確認</summary>
            TransmitterSetting,
            /// <summary>送信器設定のタイムアウト</summary>
            SetTimeOut,
            /// <summary>任意の文言のエラー</summary>
            Exception
        }
        #endregion

        #region member変数
        private Form m_ownerform;
        #endregion

        #region プロパティ
        /// <summary>
        /// メッセージを表示する画面
        /// </summary>
        public Form p_Ownerform
        {
            get { return m_ownerform; }
            set { m_ownerform = value; }
        }
        #endregion

        #region 定型メッセージ
        /// <summary>
        /// 定型メッセージを表示する
        /// </summary>
        public DialogResult MessageShow(Select msgselect)
        {
            // Both empty strings keep the caption and text chosen by the switch.
            return MessageShow(msgselect, string.Empty, string.Empty);
        }

        /// <summary>
        /// 定型メッセージを表示する（title：タイトル）
        /// </summary>
        public DialogResult MessageShow(Select msgselect, string title)
        {
            return MessageShow(msgselect, title, string.Empty);
        }

        /// <summary>
        /// 定型メッセージを表示する
        /// 通信エラーでは msg を詳細（通信内容）として本文に付ける
        /// 任意エラー（Exception）では title を本文、msg をタイトルとする
        /// それ以外は空でない方をタイトルとする
        /// </summary>
        public DialogResult MessageShow(Select msgselect, string title, string msg)
        {
            // Defaults for every case that does not set its own: one OK button, the information
            // icon and the first button as default.
            string text = string.Empty;
            string caption = string.Empty;
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Information;
            MessageBoxDefaultButton defbutton = MessageBoxDefaultButton.Button1;
            bool isdetail = false;

            switch (msgselect)
            {
                case Select.ComException:
                    text = "受信器から例外応答がありました。";
                    caption = "通信エラー";
                    icon = MessageBoxIcon.Warning;
                    isdetail = true;
                    break;
                case Select.ComError:
                    text = "通信エラーが発生しました\n受信器を再起動またはリセットして下さい。";
                    caption = "通信エラー";
                    icon = MessageBoxIcon.Warning;
                    isdetail = true;
                    break;
                case Select.ComCrcError:
                    text = "通信エラーが発生しました(CRCエラー)";
                    caption = "通信エラー";
                    icon = MessageBoxIcon.Warning;
                    isdetail = true;
                    break;
                case Select.GraphNg3:
                    text = "表示するデータがありません。";
                    caption = "トレンドグラフ";
                    icon = MessageBoxIcon.Asterisk;
                    break;
                case Select.SaveOK:
                    text = "保存しました。";
                    caption = "保存";
                    icon = MessageBoxIcon.Asterisk;
                    break;
                case Select.PortSearchError:
                    text = "受信器が接続されたポートが見つかりませんでした。\n受信器の電源とUSBケーブルの接続を確認して下さい。";
                    caption = "ポート検索";
                    icon = MessageBoxIcon.Warning;
                    break;
                case Select.LogSaveNG:
                    text = "収録データの保存に失敗しました。";
                    caption = "収録データ収集";
                    icon = MessageBoxIcon.Error;
                    break;
                case Select.ComTrigger:
                    text = "送信器との通信に失敗しました。\n送信器の状態を確認して下さい。";
                    caption = "通信エラー";
                    icon = MessageBoxIcon.Warning;
                    break;
                case Select.ChangeSampling:
                    text = "収録間隔が変更されています。\n送信器に設定を書き込みますがよろしいですか？";
                    caption = "送信器設定";
                    buttons = MessageBoxButtons.YesNo;
                    icon = MessageBoxIcon.Question;
                    // The second button, No, is the default, so pressing Enter does not confirm
                    // the write.
                    defbutton = MessageBoxDefaultButton.Button2;
                    break;
                case Select.TransmitterSetting:
                    text = "送信器に設定を書き込みます。\nよろしいですか？";
                    caption = "送信器設定";
                    buttons = MessageBoxButtons.YesNo;
                    icon = MessageBoxIcon.Question;
                    break;
                case Select.SetTimeOut:
                    text = "送信器設定がタイムアウトしました。\n送信器の状態を確認して下さい。";
                    caption = "送信器設定";
                    icon = MessageBoxIcon.Warning;
                    break;
                case Select.Exception:
                    // 本文とタイトルを呼出し元が渡す
                    text = title;
                    caption = msg;
                    icon = MessageBoxIcon.Exclamation;
                    // Clearing both keeps the title and msg overrides below from replacing the
                    // caller's text and caption.
                    title = string.Empty;
                    msg = string.Empty;
                    break;
            }

            // A non-empty title replaces the fixed caption.
            if (!string.IsNullOrEmpty(title))
            {
                caption = title;
            }
            // A non-empty msg is appended after a blank line for the three communication errors
            // and replaces the caption otherwise, so it wins over title when both are given; e.g.
            // SaveOK with title "A" and msg "B" gets caption "B".
            if (!string.IsNullOrEmpty(msg))
            {
                if (isdetail)
                {
                    text += "\n\n" + msg;
                }
                else
                {
                    caption = msg;
                }
            }
            // owner is null here, so Show falls back to p_Ownerform.
            return Show(null, text, caption, buttons, icon, defbutton);
        }
        #endregion

        #region 任意メッセージ
        /// <summary>
        /// メッセージを表示する（既定ボタン指定）
        /// </summary>
        public DialogResult MessageShow(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// メッセージを表示する（既定ボタン：1番目）
        /// </summary>
        public DialogResult MessageShowDefault1(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// メッセージを表示する（既定ボタン：2番目）
        /// </summary>
        public DialogResult MessageShowDefault2(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button2);
        }
        #endregion

        #region 表示
        /// <summary>
        /// メッセージボックス表示
        /// owner が無い時は登録した画面を親にする。別スレッドからは画面のスレッドで表示する
        /// </summary>
        private DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Form form = m_ownerform;
            // The stored form counts only while it is alive and has a handle, because Invoke needs
            // one.
            bool isform = (form != null) && !form.IsDisposed && form.IsHandleCreated;

            if (isform && form.InvokeRequired)
            {
                // Invoke blocks the calling thread until the box is closed on the form's thread
                // and hands back its DialogResult; in the nested call InvokeRequired is false, so
                // it does not recurse again.
                return (DialogResult)form.Invoke((Func<DialogResult>)(() =>
                    Show(owner, text, caption, buttons, icon, defaultButton)));
            }
            // A hidden form is not used as owner, and an owner passed by the caller is kept as
            // given.
            if (owner == null && isform && form.Visible)
            {
                owner = form;
            }
            if (owner != null)
            {
                return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
            }
            // With no owner, the box is shown unowned on the current thread.
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
        #endregion
    }
}
