/*
 * A TreeNode subclass that carries one entry's PC, receiver and transmitter data, its transmitter
 * info, a flag object and four log buffers, plus link fields of its own. The data objects are only
 * stored and returned through properties. Clone gives the copy its own PC, Receiver and
 * Transmitter objects.
 */
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD {
	public class ExTreeNode : TreeNode {
		//データベース
		private PCData m_pc;
		private ReceiverData m_receiver;
		private TransmitterData m_Transmitter;
		/// <summary>
		/// This instance is replaced by the one the constructor creates, so it is never what Info
		/// returns after construction.
		/// </summary>
		private TransmitterInfo m_Info = new TransmitterInfo();
		private TotalFlag m_flag = new TotalFlag();

		//ログ
		private BufferData.LogData m_logdata = new BufferData.LogData();
		/// <summary>
		/// Starts true, so a new node is set for collection until IsCollection is set false.
		/// </summary>
		private bool m_isCollection = true;
		private BufferData.NearData m_near = new BufferData.NearData();
		private BufferData.MonitorData m_monitor = new BufferData.MonitorData();
		private BufferData.WarningData m_warning = new BufferData.WarningData();



		//Prop
		public PCData PC {
			get { return m_pc; }
			set { m_pc = value; }
		}

		public ReceiverData Receiver { 
			get{ return m_receiver; } 
			set{ m_receiver = value; } 
		}

		public TransmitterData Transmitter {
			get { return m_Transmitter; } 
			set{ m_Transmitter = value; } 
		}

		public TransmitterInfo Info {
			set { m_Info = value; } 
			get { return m_Info; } 
		}

		/// <summary>
		/// 現在のログを利用する
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public BufferData.LogData LogData {
			get { return m_logdata; } 
			set { m_logdata = value; } 
		}
	
		/// <summary>
		/// コレクションを行うか
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool IsCollection {
			get{ return m_isCollection; } 
			set{m_isCollection = value; } 
		}


		/// <summary>
		/// 最終接近のログ情報
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public BufferData.NearData Near {
			get { return m_near; } 
			set { m_near = value; } 
		}

		/// <summary>
		/// 常時監視のログ情報
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public BufferData.MonitorData Monitor {
			get { return m_monitor; } 
			set { m_monitor = value; }
		}


		/// <summary>
		/// 間違いのログ情報
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public BufferData.WarningData Warning {
			get { return m_warning; } 
			set { m_warning = value; } 
		}





		public string m_title;

		//Nodeの前後左右のリンクポイント
		public ExTreeNode ExNext;
		public ExTreeNode ExChild;
		public ExTreeNode ExParent;

		public ExTreeNode() {
			// Creates PC, Receiver and Transmitter here so that Clone, which calls Clone on each
			// of them, finds them non-null unless a caller has since set one to null.
			PC = new PCData();
			Receiver = new ReceiverData();
			Transmitter = new TransmitterData();
			Info = new TransmitterInfo();
		}

	    public override object Clone() {
	        // base.Clone builds the copy as a TreeNode. Only the three objects below are then
	        // given copies; this method does not set Info, the flag, the logs, m_title or the Ex
	        // links.
	        ExTreeNode et = (ExTreeNode) base.Clone();
	        et.PC = m_pc.Clone();
	        et.Receiver = m_receiver.Clone();
	        et.Transmitter = m_Transmitter.Clone();

	        return et;
	    }
	}

}
