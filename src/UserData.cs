using System;
using System.Windows.Forms;



namespace AnalysisMD
{
	/// <summary>
	/// A new instance grants all four access levels (all flags true), uses picture index 1 and the
	/// Auth text "管理者", and has DtCreatePass equal to DateTime.MinValue until one is set.
	/// </summary>
	public class UserData
	{

		/// <summary>
		/// 入力件数
		/// </summary>
		private byte m_InputNum = 0;

		//----- 以下、パスワード設定で追加 -----
		/// <summary>
		/// ユーザーID
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public string UserID
		{
			get { return m_userid; }
			set { m_userid = value; }
		}
		/// <summary>
		/// ﾌﾙﾈｰﾑ
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public string FullName
		{
			get {return m_fullname; }
			set { m_fullname = value; }
		}
		/// <summary>
		/// 備考１
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public string Comment
		{
			get { return m_Comment; }
			set { m_Comment = value; }
		}
		/// <summary>
		/// パスワード
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public string Passward
		{
			get { return m_passward; }
			set { m_passward = value; }
		}
		/// <summary>
		/// 使用している画像見本のインデックス
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public byte Picture
		{
			// Stored as a byte, so only indexes 0 to 255 can be held.
			get { return m_picture; }
			set { m_picture = value; }
		}
		/// <summary>
		/// 認定
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public string Auth
		{
			get { return m_Auth; }
			set { m_Auth = value; }
		}
		/// <summary>
		/// 入力件数
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public byte InputNum
		{
			// Stored as a byte, so the count is limited to 0 to 255.
			get { return m_InputNum; }
			set { m_InputNum = value; }
		}
		/// <summary>
		/// パスワード作成日
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public DateTime DtCreatePass
		{
			// Holds DateTime.MinValue until assigned, so callers can compare against that to
			// detect a password that has never been set.
			get { return m_dtcreatepass; }
			set { m_dtcreatepass = value; }
		}


		/// <summary>
		/// 最高レベル管理
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool IsHighLevel
		{
			get { return m_isHighLevel; }
			set { m_isHighLevel = value; }
		}

		/// <summary>
		///  中レベル管理
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool IsMiddleLevel
		{
			get { return m_isMiddleLevel; }
			set { m_isMiddleLevel = value; }
		}

		/// <summary>
		/// 低レベル管理
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool IsLowLevel
		{
			get { return m_isLowLevel; }
			set { m_isLowLevel = value; }
		}

		/// <summary>
		/// 記名者
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public bool IsAuthor
		{
			get { return m_isAuthor; }
			set { m_isAuthor = value; }
		}

		/// <summary>
		/// 管理レベルをコピーするためのクローン作成用関数
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public UserData Clone()
		{
			// The copy is shallow, but every field is either a string, which is immutable, or a
			// value type. Changing the clone's properties therefore never changes the original.
			return ((UserData)this.MemberwiseClone());
		}
		//----- 上記、パスワード設定で追加 -----

		//----- ここから、フィールド定義 -----

		/// <summary>ユーザーID</summary>
		private string m_userid = string.Empty;
		/// <summary>フルネーム</summary>
		private string m_fullname = string.Empty;
		/// <summary>備考</summary>
		private string m_Comment = string.Empty;
		/// <summary>パスワード</summary>
		private string m_passward = string.Empty;
		/// <summary>使用している画像見本のインデックス</summary>
		private byte m_picture = 1;
		/// <summary>認定</summary>
		private string m_Auth = "管理者";
		/// <summary>パスワード作成日</summary>
		private DateTime m_dtcreatepass = new DateTime();

		/// <summary>
		/// 最高レベル管理
		/// </summary>
		private bool m_isHighLevel = true;
		/// <summary>
		/// 中レベル管理
		/// </summary>
		private bool m_isMiddleLevel = true;
		/// <summary>
		/// 低レベル管理
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool m_isLowLevel = true;
		/// <summary>
		/// 記名者
		/// </summary>
		private bool m_isAuthor = true;

		//----- ここまで、フィールド定義 -----
	}
}
