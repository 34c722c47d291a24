namespace AnalysisMD
{
    /// <summary>
    /// データベース操作クラス (通信クラスの保持)
    /// </summary>
    public partial class DataBaseOperations
    {
        #region Property
        private ComMD m_com;
        /// <summary>
        /// 通信クラス
        /// </summary>
        public ComMD p_Com
        {
            get { return m_com; }
            set { m_com = value; }
        }
        #endregion

        /// <summary>
        /// 通信クラスの参照を解放する
        /// </summary>
        partial void ReleaseCom()
        {
            m_com = null;
        }
    }
}
