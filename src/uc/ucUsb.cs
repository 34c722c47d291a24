/*
 * Sets up the serial port panel. The constructor lists the port names found on the PC in sorted
 * order, fills the baud rate box with fixed rates and selects the last one, then enables the port
 * box only when manual setting is chosen. Both radio handlers rerun that enabling step. The baud
 * rate box's Enter handler remembers the current text, and its Leave handler puts that text back
 * when the new entry is not a positive integer.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    /// <summary>
    /// 受信器を接続するUSB（シリアル）ポートの設定
    /// 自動設定ではポートを自動検索し、手動設定では選んだポートを使う
    /// </summary>
    public partial class ucUsb : UserControl
    {
        /// <summary>
        /// 選択できる通信速度
        /// </summary>
        private static readonly int[] BAUDRATES = new int[] { 9600, 19200, 38400, 57600, 115200 };

        /// <summary>
        /// 入力前の通信速度（数値でない入力を戻す）
        /// </summary>
        private string m_baudrate = "115200";

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ucUsb()
        {
            InitializeComponent();

            // PCにあるポート（保存されたポートが無くても、入力欄に表示する）
            try
            {
                // If listing the ports throws, the exception is ignored and the port box just
                // starts empty.
                string[] ports = SerialPort.GetPortNames();
                // Sorted as strings, so COM10 comes before COM3.
                Array.Sort(ports);
                foreach (string port in ports)
                {
                    cmbComPort.Items.Add(port);
                }
            }
            catch (Exception)
            {
            }

            // Rates are added in array order, so selecting the last index picks 115200, the same
            // as the initial remembered value.
            foreach (int baud in BAUDRATES)
            {
                cmbBaudRate.Items.Add(baud.ToString());
            }
            // 通信速度は空にしない
            cmbBaudRate.SelectedIndex = cmbBaudRate.Items.Count - 1;

            PortControlEnable();
        }

        private void rdoAuto_CheckedChanged(object sender, EventArgs e)
        {
            PortControlEnable();
        }

        private void rdoManual_CheckedChanged(object sender, EventArgs e)
        {
            PortControlEnable();
        }

        /// <summary>
        /// 手動設定の時だけポートを選べる
        /// </summary>
        private void PortControlEnable()
        {
            cmbComPort.Enabled = rdoManual.Checked;
            lblComPort.Enabled = rdoManual.Checked;
        }

        private void cmbBaudRate_Leave(object sender, EventArgs e)
        {
            // 数値でない通信速度は入力前の値に戻す
            int baud;
            // Example: "abc", "" or "0" fail the check and restore the value remembered on Enter;
            // "38400" passes and becomes the new remembered value. Any positive integer is kept,
            // even one that is not in the list.
            if (!int.TryParse(cmbBaudRate.Text, out baud) || baud <= 0)
            {
                cmbBaudRate.Text = m_baudrate;
            }
            else
            {
                m_baudrate = cmbBaudRate.Text;
            }
        }

        private void cmbBaudRate_Enter(object sender, EventArgs e)
        {
            // Records the text before editing so Leave has a value to restore.
            m_baudrate = cmbBaudRate.Text;
        }
    }
}
