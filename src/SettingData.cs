/*
 * Stores the application's terminal, mail, group, viewer and timeout settings as INI entries, each
 * value encrypted with one shared passphrase through clsCommonKey, and reads and writes
 * comma-separated summary records in a text file. The constructor must run first: it pins the
 * working directory to the entry assembly's folder and builds the file paths from PCData defaults.
 * Read methods fetch with m_ini.Read or GetKeys, decrypt, then convert to the target type, and
 * write methods do the reverse with the same section and key names, so a key changed on one side
 * must change on the other. Terminal, mail and group data live in one encrypted file; the chosen
 * database and timeouts live in a second one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace AnalysisMD
{
    class SettingData
    {
        public const string NODE_WIDTH = "0123456789012345678901234567";

        /// <summary>
        /// Settings folder that holds both encrypted files, the summary file, schema.ini and the
        /// backup folder; set from PCData in the constructor.
        /// </summary>
        private string m_rootpath = String.Empty;
        /// <summary>
        /// Save folder from PCData.DEFAULT_SAVEPATH; CreateFolder is the only method here that uses
        /// it.
        /// </summary>
        private string m_localpath = String.Empty;

        /// <summary>
        /// Encrypted INI file with sections "PC", "on", "kn", "m1".., "gp" and "gp1".."gp6" for
        /// terminal, mail and group settings.
        /// </summary>
        private string m_ini_path = String.Empty;
        public string p_summarypath { get { return m_summarypath; } }
        /// <summary>
        /// Plain-text summary file: one record per line, six comma-separated fields.
        /// </summary>
        private string m_summarypath = String.Empty;
        /// <summary>
        /// Second encrypted INI file, holding only section "st" with the database name and the
        /// timeouts.
        /// </summary>
        private string m_iniviwer_path = String.Empty;

        /// <summary>
        /// One INI accessor shared by all reads and writes; the target file is passed on each call,
        /// so the same instance serves both encrypted files.
        /// </summary>
        private clsIni m_ini = new clsIni();

        /// <summary>
        /// Byte value that GetNewLineData drops whenever it is the next byte in the input.
        /// </summary>
        private const byte DECRYPTIONCODE = 0xe0;
        /// <summary>
        /// Every EncryptString and DecryptString call in this class passes this value, so written
        /// values only read back while it stays the same.
        /// </summary>
        public const string DECRYPTPASSWARD = "<ENCRYPTION_PASSWORD>";

        public SettingData()
        {
            #region "カレントの変更・保留"
            // Sets the current directory to the executable's folder, so relative setting paths
            // resolve there and not against the folder the program was started from.
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetEntryAssembly();
            System.Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(myAssembly.Location);

            #endregion 

            PCData _pc = new PCData();

            this.m_rootpath = "./Vendor";
            // The root comes from PCData; all three file paths below are built from it.
            this.m_rootpath = _pc.DEFAULT_SETTINGPATH;

            this.m_localpath = _pc.DEFAULT_SAVEPATH;

            // Paths are joined with '/', so a root of C:/Data gives C:/Data/MD.enc; Windows file
            // APIs accept the forward slash.
            this.m_ini_path = this.m_rootpath + "/MD.enc";
            this.m_iniviwer_path = this.m_rootpath + "/MD8Viwer.enc";
            this.m_summarypath = this.m_rootpath + "/MD_Summary.txt";
        }

        /// <summary>
        /// Removes only the main encrypted file; the viewer file with the database choice and
        /// timeouts stays.
        /// </summary>
        public void EncFileDelete()
        {
            #region "パラメーターファイルの削除"
            if (File.Exists(this.m_ini_path)) { File.Delete(this.m_ini_path); }
            #endregion
        }

        /// <summary>
        /// Clears the main settings file, summary file, schema.ini, m8lg.mdb and the backup folder.
        /// Each step is guarded by an existence check, so missing items are skipped. The viewer
        /// file is not touched.
        /// </summary>
        public void AllFileDelete()
        {
            #region "全てのファイルの削除"
            EncFileDelete();

            if (File.Exists(this.m_summarypath)) { File.Delete(this.m_summarypath); }

            if (File.Exists(this.m_rootpath + "/schema.ini")) { File.Delete(m_rootpath + "/schema.ini"); }

            PCData _pc = new PCData();
            // Builds the path from a fresh PCData default instead of m_rootpath; both come from
            // the same property.
            if (File.Exists(_pc.DEFAULT_SETTINGPATH + "/m8lg.mdb")) { File.Delete(_pc.DEFAULT_SETTINGPATH + "/m8lg.mdb"); }

            // The recursive flag lets the delete succeed even when the backup folder still holds
            // files or subfolders.
            if (Directory.Exists(this.m_rootpath + "/backup")) { Directory.Delete(this.m_rootpath + "/backup", true); }
            #endregion
        }

        public bool IsDirectoryCheck
        {
            // True when the settings folder exists; it checks nothing inside it.
            get { return Directory.Exists(this.m_rootpath); }
        }

        public bool IsFileCheck
        {
            // True only when the main encrypted file exists; the viewer file is not checked.
            get { return File.Exists(this.m_ini_path); }
        }

        public void FolderCheck()
        {
            #region "フォルダの存在チェック"
            // Creates the settings folder only; the save folder is handled by CreateFolder.
            if (!Directory.Exists(this.m_rootpath)) { Directory.CreateDirectory(this.m_rootpath); }
            #endregion
        }

        public void CreateFolder()
        {
            #region "フォルダの作成"
            // Directory.CreateDirectory leaves an existing folder unchanged and creates missing
            // parent folders.
            if (!File.Exists(this.m_rootpath)) { Directory.CreateDirectory(this.m_rootpath); }
            if (!File.Exists(this.m_localpath)) { Directory.CreateDirectory(this.m_localpath); }  
            #endregion
        }

        #region "端末情報" 
        /// <summary>
        /// 端末情報読込
        /// </summary>
        /// <returns>端末情報クラス</returns>
        public PCData ReadPCData()
        {
            
            clsCommonKey _cky=new clsCommonKey();
            PCData _pc = new PCData();
            string _wizard=string.Empty;

            try
            {

            
            #region "受信機情報読込"
            // GetKeys lists the key names of section "on"; each key becomes a ReceiverName entry
            // whose value is the decrypted text. A null result means nothing is added.
            string[] _keyonbuf = m_ini.GetKeys("on", this.m_ini_path);
            if (_keyonbuf != null)
            {
                for (int i = 0; i < _keyonbuf.Length; i++)
                {
                    _pc.ReceiverName.Add(_keyonbuf[i], 
                        _cky.DecryptString(  m_ini.Read ("on", _keyonbuf[i], this.m_ini_path),DECRYPTPASSWARD)
                        );
                }
                   
            }
            #endregion

            #region "送信機情報読込"
            // Transmitter names are loaded the same way from section "kn"; WritePCData removes
            // empty names from this section.
            string[] _keyknbuf = m_ini.GetKeys("kn", this.m_ini_path);
            if (_keyknbuf != null)
            {
                for (int i = 0; i < _keyknbuf.Length; i++)
                {
                    _pc.TransmitterName.Add(_keyknbuf[i],
                        _cky.DecryptString(m_ini.Read("kn", _keyknbuf[i], this.m_ini_path),DECRYPTPASSWARD)
                        );
                }
            }
            #endregion



            // The "wz" flag is read before anything else in "PC". When it decrypts to empty, the
            // method returns at once: IsWizard is true, the receiver and transmitter names already
            // loaded are kept, and every other field keeps its PCData default.
            _wizard = _cky.DecryptString(m_ini.Read("PC", "wz", this.m_ini_path), DECRYPTPASSWARD);//ウィザード済み状態
            if (_wizard == string.Empty)
            {
                _pc.IsWizard = true;
                return _pc;
            }

            // Convert.ToBoolean accepts the "True"/"False" text that bool.ToString writes in
            // WritePCData; any other text throws and jumps to the catch below.
            _pc.IsWizard = Convert.ToBoolean(_wizard);

            _pc.UserName = _cky.DecryptString(m_ini.Read("PC", "us", this.m_ini_path), DECRYPTPASSWARD);//ユーザーネーム
            _pc.Passward = _cky.DecryptString(  m_ini.Read("PC","ps",this.m_ini_path),DECRYPTPASSWARD);//パスワード

            _pc.Interface = _cky.DecryptString(m_ini.Read("PC", "in", this.m_ini_path), DECRYPTPASSWARD);//インターフェース
            _pc.AutoPort = Convert.ToBoolean(  _cky.DecryptString(m_ini.Read("PC", "ap", this.m_ini_path), DECRYPTPASSWARD));//オートポート

            _pc.SerialPort = _cky.DecryptString(m_ini.Read("PC", "sp", this.m_ini_path), DECRYPTPASSWARD);//シリアルポート
            // Convert.ToInt32 throws on empty or non-numeric text, so one bad numeric key stops
            // the read at that point and sends control to the catch.
            _pc.BaudRate = Convert.ToInt32(  _cky.DecryptString(m_ini.Read("PC", "bd", this.m_ini_path), DECRYPTPASSWARD));//ボーレート
            _pc.IsWarningFlush = Convert.ToBoolean(  _cky.DecryptString(m_ini.Read("PC", "wf", this.m_ini_path), DECRYPTPASSWARD));//警報時フラッシュ機能

            _pc.IsWarningMail = Convert.ToBoolean(  _cky.DecryptString( m_ini.Read("PC", "wm", this.m_ini_path), DECRYPTPASSWARD));//警報時メール通知機能
            _pc.MailInterval = Convert.ToInt32(  _cky.DecryptString(m_ini.Read("PC", "mi", this.m_ini_path), DECRYPTPASSWARD));//メール送信間隔
            _pc.DataLoss = Convert.ToInt32( _cky.DecryptString(  m_ini.Read("PC", "dl", this.m_ini_path), DECRYPTPASSWARD));//データロス
            _pc.LogCycle = _cky.DecryptString(m_ini.Read("PC", "lc", this.m_ini_path), DECRYPTPASSWARD);//ログ作成タイミング

            // LogDay is written with format "00", so 7 is stored as "07" and parses back to 7.
            _pc.LogDay =  Convert.ToInt32(_cky.DecryptString(m_ini.Read("PC", "ld", this.m_ini_path), DECRYPTPASSWARD));//ログ作成周期(日)

            // LogTime is stored as "HH:mm:ss"; DateTime.Parse of a time-only string gives that
            // time on the current date, so "23:30:00" becomes today at 23:30.
            _pc.LogTime = DateTime.Parse(  _cky.DecryptString(m_ini.Read("PC", "lt", this.m_ini_path), DECRYPTPASSWARD));//ログ作成時刻

            _pc.ClockSync = Convert.ToBoolean(  _cky.DecryptString(m_ini.Read("PC", "cs", this.m_ini_path), DECRYPTPASSWARD));//受信機の時計同期を行う

            _pc.SmtpServer =_cky.DecryptString( m_ini.Read("PC", "sts", this.m_ini_path), DECRYPTPASSWARD);//SMTPサーバー
            _pc.SmtpPort = Convert.ToInt32(  _cky.DecryptString(m_ini.Read("PC", "stp", this.m_ini_path), DECRYPTPASSWARD));//SMTPポート
            _pc.SmtpEnable = Convert.ToBoolean(  _cky.DecryptString(m_ini.Read("PC", "stse", this.m_ini_path), DECRYPTPASSWARD));//SMTP認証が必要
            
            _pc.SmtpUserName = _cky.DecryptString(m_ini.Read("PC", "stsu", this.m_ini_path), DECRYPTPASSWARD);//SMTPユーザー名
            _pc.SmtpPassward =_cky.DecryptString( m_ini.Read("PC", "stsp", this.m_ini_path), DECRYPTPASSWARD);//SMTPパスワード

            _pc.PopbeforeSmtp = Convert.ToBoolean(  _cky.DecryptString(m_ini.Read("PC", "pbse", this.m_ini_path), DECRYPTPASSWARD));//Popbeforesmtpが必要
            _pc.PopUserID = _cky.DecryptString(m_ini.Read("PC", "pbsu", this.m_ini_path), DECRYPTPASSWARD);//Popユーザー名
            _pc.PopPassword =_cky.DecryptString( m_ini.Read("PC", "pbsp", this.m_ini_path), DECRYPTPASSWARD);
            _pc.PopServer = _cky.DecryptString(m_ini.Read("PC", "pos", this.m_ini_path), DECRYPTPASSWARD);
            _pc.PopPort = Convert.ToInt32(  _cky.DecryptString(m_ini.Read("PC", "pon", this.m_ini_path), DECRYPTPASSWARD));
            _pc.FromAddress = _cky.DecryptString(m_ini.Read("PC", "ma", this.m_ini_path), DECRYPTPASSWARD);


            #region "CSV自動保存機能"

            _pc.CsvAutoPath = _cky.DecryptString(m_ini.Read("PC", "plp", this.m_ini_path), DECRYPTPASSWARD);
            _pc.IsCSVAuto = Convert.ToBoolean(   _cky.DecryptString(m_ini.Read("PC", "cse", this.m_ini_path), DECRYPTPASSWARD));
            // These dates are written with DateTime.ToString() and read with Convert.ToDateTime,
            // both in the current culture, so the culture must be the same when writing and
            // reading.
            _pc.CSVAutoSaveTime = Convert.ToDateTime(_cky.DecryptString(m_ini.Read("PC", "css", this.m_ini_path), DECRYPTPASSWARD));
            _pc.dtCSVEnd = Convert.ToDateTime(_cky.DecryptString(m_ini.Read("PC", "csen", this.m_ini_path), DECRYPTPASSWARD));
            // WritePCData never writes "atm"; only WriteAutoLogTime does. If that has not run,
            // this value may be missing, and the conversion can fail into the catch.
            _pc.dtLogAutoTime = Convert.ToDateTime(_cky.DecryptString(m_ini.Read("PC", "atm", this.m_ini_path), DECRYPTPASSWARD));
            #endregion

            #region "メール送信リストの設定情報を読込"
            // The Mails array from PCData is changed in place, and its length sets how many
            // sections are read. Index 0 reads section "m1", index 1 reads "m2", and so on.
            MailSetting[] mails = _pc.Mails;
            for (int i = 0; i < mails.Length; i++)
            {
                string _value = string.Empty;

                string _ena = 
                    _cky.DecryptString(m_ini.Read("m" + (i + 1).ToString(), "ena", this.m_ini_path), DECRYPTPASSWARD);
                // The enable flag is applied only when non-empty, so a missing "ena" keeps the
                // MailSetting default instead of throwing.
                if (_ena != string.Empty) { mails[i].IsSendAddress = Convert.ToBoolean(_ena); }

                mails[i].SendAddress =
                    _cky.DecryptString(m_ini.Read("m" + (i + 1).ToString(), "add", this.m_ini_path), DECRYPTPASSWARD);

                _value =_cky.DecryptString( m_ini.Read("m" + (i + 1).ToString(), "gp", this.m_ini_path), DECRYPTPASSWARD);

                // "gp" holds six flags, each followed by a comma, such as
                // "True,False,False,False,False,True,". That splits into seven parts; the empty
                // seventh part is ignored. Fewer than six parts throws IndexOutOfRangeException
                // and ends in the catch.
                string[] _groupdat = _value.Split(',');

                mails[i].IsGroup1 = Convert.ToBoolean(_groupdat[0]);
                mails[i].IsGroup2 = Convert.ToBoolean(_groupdat[1]);
                mails[i].IsGroup3 = Convert.ToBoolean(_groupdat[2]);
                mails[i].IsGroup4 = Convert.ToBoolean(_groupdat[3]);
                mails[i].IsGroup5 = Convert.ToBoolean(_groupdat[4]);
                mails[i].IsGroup6 = Convert.ToBoolean(_groupdat[5]);

                mails[i].IsLossLogDataMail = Convert.ToBoolean(
                    _cky.DecryptString(m_ini.Read("m" + (i + 1).ToString(),
                    "ls", this.m_ini_path), DECRYPTPASSWARD));
            }
            #endregion


             


            }
            catch(Exception)
            {
                // On any failure the method marks IsWizard true and writes only the "wz" key back.
                // The returned object keeps the fields filled before the failure; the rest keep
                // their defaults.
                _pc.IsWizard=true;
                WriteWizard(_pc);
            }

            return _pc;
           
        }

        /// <summary>
        /// Writes only the "wz" flag. ReadPCData calls it when reading fails, so the next read
        /// finds the flag set.
        /// </summary>
        public void WriteWizard(PCData pc)
        {
            clsCommonKey _cky = new clsCommonKey();

            m_ini.Write("PC", "wz", _cky.EncryptString(pc.IsWizard.ToString(), DECRYPTPASSWARD), this.m_ini_path);//ウィザード済み状態
        }

        /// <summary>
        /// Writes "us" and "ps". WritePCData leaves these keys out, so this method is the only
        /// writer of these values in the class.
        /// </summary>
        public void WritePassward(PCData pc)
        {
            #region "ユーザーネーム/パスワードを書き込み"
            clsCommonKey _cky = new clsCommonKey();

            m_ini.Write("PC", "us", _cky.EncryptString( pc.UserName,DECRYPTPASSWARD), this.m_ini_path);//ユーザーネーム
            m_ini.Write("PC", "ps", _cky.EncryptString(pc.Passward, DECRYPTPASSWARD), this.m_ini_path);//パスワード

            #endregion
        }

        public void WriteAutoLogTime(PCData pc)
        {
            clsCommonKey _cky = new clsCommonKey();
            // DateTime.ToString() uses the current culture; ReadPCData parses this "atm" value
            // with Convert.ToDateTime.
            m_ini.Write("PC", "atm", _cky.EncryptString(pc.dtLogAutoTime.ToString(), DECRYPTPASSWARD), this.m_ini_path);
            
        }

        /// <summary>
        /// 端末情報書込
        /// </summary>
        /// <param name="pc">端末情報クラス</param>
        /// <returns>なし</returns>
        public void WriteSerialPort(PCData pc)
        {
            clsCommonKey _cky = new clsCommonKey();
            // Writes the same "sp" key as WritePCData, but without touching any other setting.
            m_ini.Write("PC", "sp", _cky.EncryptString(pc.SerialPort, DECRYPTPASSWARD), this.m_ini_path);//シリアルポート
        }
        public void WritePCData(PCData pc)
        {
            #region "端末情報書込"

            clsCommonKey _cky = new clsCommonKey();

            // Each key is written with its own Write call, so an exception partway through leaves
            // the earlier keys already updated in the file.
            m_ini.Write("PC", "wz", _cky.EncryptString(pc.IsWizard.ToString(), DECRYPTPASSWARD), this.m_ini_path);//ウィザード済み状態

            m_ini.Write("PC", "in", _cky.EncryptString(pc.Interface, DECRYPTPASSWARD), this.m_ini_path);//インターフェース
            m_ini.Write("PC", "ap", _cky.EncryptString(pc.AutoPort.ToString(), DECRYPTPASSWARD), this.m_ini_path);//オートポート
            
            m_ini.Write("PC", "sp", _cky.EncryptString(pc.SerialPort, DECRYPTPASSWARD), this.m_ini_path);//シリアルポート
            m_ini.Write("PC", "bd", _cky.EncryptString(pc.BaudRate.ToString(), DECRYPTPASSWARD), this.m_ini_path);//ボーレート

            m_ini.Write("PC", "wf", _cky.EncryptString(pc.IsWarningFlush.ToString(), DECRYPTPASSWARD), this.m_ini_path);//警報時フラッシュ機能
            m_ini.Write("PC", "wm", _cky.EncryptString(pc.IsWarningMail.ToString(), DECRYPTPASSWARD), this.m_ini_path);//警報時メール通知機能
            m_ini.Write("PC", "mi", _cky.EncryptString(pc.MailInterval.ToString(), DECRYPTPASSWARD), this.m_ini_path);//メール送信間隔
            m_ini.Write("PC", "dl", _cky.EncryptString(pc.DataLoss.ToString(), DECRYPTPASSWARD), this.m_ini_path);//データロス

            m_ini.Write("PC", "lc", _cky.EncryptString(pc.LogCycle, DECRYPTPASSWARD), this.m_ini_path);//ログ作成タイミング
            // Zero-padded to two digits to match the Convert.ToInt32 read in ReadPCData.
            m_ini.Write("PC", "ld", _cky.EncryptString(pc.LogDay.ToString( "00"), DECRYPTPASSWARD), this.m_ini_path);//ログ作成周期(日)
            // Only the time of day is kept; the date part of LogTime is dropped.
            m_ini.Write("PC", "lt", _cky.EncryptString(pc.LogTime.ToString("HH:mm:ss"), DECRYPTPASSWARD), this.m_ini_path);//ログ作成時刻

            m_ini.Write("PC", "cs", _cky.EncryptString(pc.ClockSync.ToString(), DECRYPTPASSWARD), this.m_ini_path);//受信機の時計同期を行う

            m_ini.Write("PC", "sts", _cky.EncryptString(pc.SmtpServer, DECRYPTPASSWARD), this.m_ini_path);//SMTPサーバー
            m_ini.Write("PC", "stp", _cky.EncryptString(pc.SmtpPort.ToString(), DECRYPTPASSWARD), this.m_ini_path);//SMTPポート
            m_ini.Write("PC", "stse", _cky.EncryptString(pc.SmtpEnable.ToString(), DECRYPTPASSWARD), this.m_ini_path);//SMTP認証が必要
            m_ini.Write("PC", "stsu", _cky.EncryptString(pc.SmtpUserName, DECRYPTPASSWARD), this.m_ini_path);//SMTPユーザー名
            m_ini.Write("PC", "stsp", _cky.EncryptString(pc.SmtpPassward, DECRYPTPASSWARD), this.m_ini_path);//SMTPパスワード

            m_ini.Write("PC", "pbse", _cky.EncryptString(pc.PopbeforeSmtp.ToString(), DECRYPTPASSWARD), this.m_ini_path);//Popbeforesmtpが必要
            m_ini.Write("PC", "pbsu", _cky.EncryptString(pc.PopUserID, DECRYPTPASSWARD), this.m_ini_path);//Popユーザー名
            m_ini.Write("PC", "pbsp", _cky.EncryptString(pc.PopPassword, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("PC", "pos", _cky.EncryptString(pc.PopServer, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("PC", "pon", _cky.EncryptString(pc.PopPort.ToString(), DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("PC", "ma", _cky.EncryptString(pc.FromAddress, DECRYPTPASSWARD), this.m_ini_path);



            #region "CSV自動保存機能"
            m_ini.Write("PC", "plp", _cky.EncryptString(pc.CsvAutoPath, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("PC", "cse", _cky.EncryptString(pc.IsCSVAuto.ToString(), DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("PC", "css", _cky.EncryptString(pc.CSVAutoSaveTime.ToString(), DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("PC", "csen", _cky.EncryptString(pc.dtCSVEnd.ToString(), DECRYPTPASSWARD), this.m_ini_path);

            #endregion


            #region "受信機情報書込"
            string _buf = string.Empty;
            // Each receiver number (the key) is written with its encrypted name under section
            // "on".
            foreach (string _key in pc.ReceiverName.Keys)
            {
                #region "key=受信機番号,value=受信機名を書き込み"
                _buf = Convert.ToString(pc.ReceiverName[_key]);
                m_ini.Write("on", _key, _cky.EncryptString(_buf, DECRYPTPASSWARD), this.m_ini_path);                
                #endregion
            }
            #endregion

            #region "送信機情報書込"
            System.Collections.ArrayList _mdel = new System.Collections.ArrayList();
            _buf = string.Empty;
            foreach (string _key in pc.TransmitterName.Keys)
            {
                #region "key=受信機番号,value=送信機名を書き込み"
                _buf = Convert.ToString(pc.TransmitterName[_key]);
                // Empty transmitter names are not encrypted. The key is written with a null value
                // and queued in _mdel, and non-empty names are written encrypted.
                if (_buf != string.Empty)
                {
                    m_ini.Write("kn", _key, _cky.EncryptString(_buf, DECRYPTPASSWARD), this.m_ini_path);
                }
                else
                {
                    m_ini.Write("kn", _key, null, this.m_ini_path);

                    _mdel.Add(_key);
                }
                #endregion
            }
            // The removals run after the loop because changing the collection while its Keys are
            // being enumerated would break the enumeration. This changes the caller's
            // pc.TransmitterName.
            for (int i = 0; i < _mdel.Count; i++)
            {
                pc.TransmitterName.Remove(_mdel[i].ToString());
            }
            #endregion


            #region "メール送信リスト保存"
            MailSetting[] mails = pc.Mails;
            for (int i = 0; i < mails.Length; i++)
            {
                string _value = string.Empty;

                // Joins the six group flags, each followed by a comma. This is the exact layout
                // ReadPCData splits, so the order Group1..Group6 must not change.
                _value = mails[i].IsGroup1.ToString() + ","
                    + mails[i].IsGroup2.ToString() + ","
                    + mails[i].IsGroup3.ToString() + ","
                    + mails[i].IsGroup4.ToString() + ","
                    + mails[i].IsGroup5.ToString() + ","
                    + mails[i].IsGroup6.ToString() + ",";

                // Section names match ReadPCData's "m" + (i + 1): mail index 0 goes to "m1".
                m_ini.Write(
                    "m" + (i + 1).ToString()
                    , "ena", _cky.EncryptString(mails[i].IsSendAddress.ToString(), DECRYPTPASSWARD), this.m_ini_path
                    );

                m_ini.Write(
                    "m" + (i + 1).ToString()
                    , "add", _cky.EncryptString(mails[i].SendAddress, DECRYPTPASSWARD), this.m_ini_path
                    );

                m_ini.Write(
                    "m" + (i + 1).ToString()
                    , "gp", _cky.EncryptString(_value, DECRYPTPASSWARD), this.m_ini_path
                    );

                m_ini.Write(
                    "m" + (i + 1).ToString()
                    , "ls", _cky.EncryptString(mails[i].IsLossLogDataMail.ToString(), DECRYPTPASSWARD), this.m_ini_path
                    );
            }

            #endregion

            #endregion
        }
        #endregion

        #region "グループ情報"
        /// <summary>
        /// グループ情報読込
        /// </summary>
        /// <returns>グループ情報クラス</returns>
        public GroupData ReadGroupData()
        {
            clsCommonKey _cky = new clsCommonKey();


            // Group names come from sections "gp1".."gp6", key "nm", one per group.
            GroupData _gp=new GroupData();
            _gp.GroupName1 =
                _cky.DecryptString(m_ini.Read("gp1", "nm", this.m_ini_path),DECRYPTPASSWARD);
            _gp.GroupName2 =
                _cky.DecryptString(m_ini.Read("gp2", "nm", this.m_ini_path), DECRYPTPASSWARD);
            _gp.GroupName3 =
                _cky.DecryptString(m_ini.Read("gp3", "nm", this.m_ini_path), DECRYPTPASSWARD);
            _gp.GroupName4 =
                _cky.DecryptString(m_ini.Read("gp4", "nm", this.m_ini_path), DECRYPTPASSWARD);
            _gp.GroupName5 =
                _cky.DecryptString(m_ini.Read("gp5", "nm", this.m_ini_path), DECRYPTPASSWARD);
            _gp.GroupName6 =
                _cky.DecryptString(m_ini.Read("gp6", "nm", this.m_ini_path), DECRYPTPASSWARD);

            // GroupNames repeats the six names in order, so index 0 is group 1 and index 5 is
            // group 6.
            _gp.GroupNames = new string[] { 
                _gp.GroupName1
                ,_gp.GroupName2
                ,_gp.GroupName3
                ,_gp.GroupName4
                ,_gp.GroupName5
                ,_gp.GroupName6
            };
            // Section "gp" maps each ID key to its group number text, such as "3". The decrypted
            // values go into GroupID as strings.
            string[] _keyidbuf = m_ini.GetKeys("gp", this.m_ini_path);
            if (_keyidbuf != null)
            {
                for (int i = 0; i < _keyidbuf.Length; i++)
                {
                    _gp.GroupID.Add(_keyidbuf[i],
                        _cky.DecryptString(  m_ini.Read ("gp", _keyidbuf[i], this.m_ini_path),DECRYPTPASSWARD)
                        );
                }
            }
            // Colours are not in the encrypted file; they come from the application's user
            // settings.
            ReadGroupColor (_gp);
            return (_gp);
        }

        /// <summary>
        /// グループ表示色読込
        /// </summary>
        /// <param name="_group">グループ情報クラス</param>
        public void ReadGroupColor(GroupData _group)
        {
            // Each colour comes from the per-group setting in Properties.Settings.Default; nothing
            // here saves colours back.
            _group.GroupColor1 = AnalysisMD.Properties.Settings.Default.グループ1Color;
            _group.GroupColor2 = AnalysisMD.Properties.Settings.Default.グループ2Color;
            _group.GroupColor3 = AnalysisMD.Properties.Settings.Default.グループ3Color;
            _group.GroupColor4 = AnalysisMD.Properties.Settings.Default.グループ4Color;
            _group.GroupColor5 = AnalysisMD.Properties.Settings.Default.グループ5Color;
            _group.GroupColor6 = AnalysisMD.Properties.Settings.Default.グループ6Color;
        }

        /// <summary>
        /// グループ情報書込
        /// </summary>
        /// <param name="_gp">グループ情報クラス</param>
        /// <returns>なし</returns>
        public void WriteGroupData(GroupData _gp)
        {
            #region "グループ概要情報を保存"
            clsCommonKey _cky = new clsCommonKey();

            // The six names are written to the same "gp1".."gp6"/"nm" keys that ReadGroupData
            // reads.
            m_ini.Write("gp1", "nm", _cky.EncryptString(_gp.GroupName1, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("gp2", "nm", _cky.EncryptString(_gp.GroupName2, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("gp3", "nm", _cky.EncryptString(_gp.GroupName3, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("gp4", "nm", _cky.EncryptString(_gp.GroupName4, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("gp5", "nm", _cky.EncryptString(_gp.GroupName5, DECRYPTPASSWARD), this.m_ini_path);
            m_ini.Write("gp6", "nm", _cky.EncryptString(_gp.GroupName6, DECRYPTPASSWARD), this.m_ini_path);
            
            
            string [] _grp={"","","","","",""};

            foreach (string _key in _gp.GroupID.Keys)
            {

                // Only the group values "1" to "6" match a case; any other value skips the switch,
                // but the key is still written below.
                switch (_gp.GroupID[_key].ToString())
                {
                    case "1":
                        _grp[0]=_grp[0]+_key +",";
                        break ;

                    case "2":
                        _grp[1]=_grp[1]+_key + ",";
                        break ;

                    case "3":
                        _grp[2]=_grp[2]+_key + ",";
                        break ;


                    case "4":
                        _grp[3]=_grp[3]+_key + ",";
                        break ;

                    case "5":
                        _grp[4]=_grp[4]+_key + ",";
                        break ;

                    case "6":
                        _grp[5]=_grp[5]+_key + ",";
                        break ;
                }
                // Every GroupID key is written to section "gp" with its group value encrypted,
                // whatever that value is.
                m_ini.Write("gp", _key, _cky.EncryptString(_gp.GroupID[_key].ToString(), DECRYPTPASSWARD), this.m_ini_path);
            }
            #endregion

        }
        #endregion

        #region "表示データベースファイル選択情報"
        public void WriteSettingData(string databasename)
        {
            clsCommonKey _cky = new clsCommonKey();

            // The database name goes to the viewer file, not the main settings file, so
            // EncFileDelete does not remove it.
            m_ini.Write("st", "db", _cky.EncryptString(databasename, DECRYPTPASSWARD), this.m_iniviwer_path);
        }
        public  string ReadSettingData()
        {
            string _datab=string.Empty;


            clsCommonKey _cky =new clsCommonKey ();


            // Reads back the name written by WriteSettingData.
            _datab = _cky.DecryptString( m_ini.Read("st", "db", this.m_iniviwer_path), DECRYPTPASSWARD);

 
            return _datab;
        }
        #endregion

        #region "タイムアウト情報"
        public void WriteDBTimeOut(DBTimeOut dbtimeout)
        {
            clsCommonKey _cky = new clsCommonKey();
            // Each of the five timeouts is written as text under section "st", with keys "dst",
            // "dsr", "dsw", "dse" and "dss".
            m_ini.Write("st","dst",_cky.EncryptString(dbtimeout.ndbSettingTimeOut.ToString (), DECRYPTPASSWARD),this.m_iniviwer_path);
            m_ini.Write("st", "dsr", _cky.EncryptString(dbtimeout.ndbLogReadTimeOut .ToString(), DECRYPTPASSWARD), this.m_iniviwer_path);
            m_ini.Write("st", "dsw", _cky.EncryptString(dbtimeout.ndbLogWriteTimeOut .ToString(), DECRYPTPASSWARD), this.m_iniviwer_path);
            m_ini.Write("st", "dse", _cky.EncryptString(dbtimeout.ndbLogExtractionTimeOut .ToString(), DECRYPTPASSWARD), this.m_iniviwer_path);
            m_ini.Write("st", "dss", _cky.EncryptString(dbtimeout.ndbSummaryTimeOut .ToString(), DECRYPTPASSWARD), this.m_iniviwer_path);
        }

        public DBTimeOut ReadDBTimeOut()
        {
            string _datab = string.Empty;
            clsCommonKey _cky = new clsCommonKey();

            DBTimeOut _dbtimeout = new DBTimeOut();
            string _st=string.Empty;
            string _sr = string.Empty;
            string _sw = string.Empty;
            string _se = string.Empty;
            string _ss = string.Empty;

            try
            {
                // Each timeout is decrypted once first, only to check whether it is empty.
                _st = _cky.DecryptString(m_ini.Read(
                  "st", "dst", this.m_iniviwer_path), DECRYPTPASSWARD);
                _sr= _cky.DecryptString(m_ini.Read(
                   "st", "dsr", this.m_iniviwer_path), DECRYPTPASSWARD);
                _sw= _cky.DecryptString(m_ini.Read(
                    "st", "dsw", this.m_iniviwer_path), DECRYPTPASSWARD);
                 _se= _cky.DecryptString(m_ini.Read(
                     "st", "dse", this.m_iniviwer_path), DECRYPTPASSWARD);
                  _ss= _cky.DecryptString(m_ini.Read(
                      "st", "dss", this.m_iniviwer_path), DECRYPTPASSWARD);


                // A timeout is replaced only when its value is non-empty, so a missing key keeps
                // the DBTimeOut default.
                if (_st != string.Empty)
                {
                   _dbtimeout.ndbSettingTimeOut= Convert.ToInt32(_cky.DecryptString(m_ini.Read(
                       "st", "dst", this.m_iniviwer_path), DECRYPTPASSWARD));
                }
                if (_sr != string.Empty)
                {
                    _dbtimeout.ndbLogReadTimeOut  = Convert.ToInt32(_cky.DecryptString(m_ini.Read(
                        "st", "dsr", this.m_iniviwer_path), DECRYPTPASSWARD));
                }
                if (_sw != string.Empty)
                {
                    _dbtimeout.ndbLogWriteTimeOut  = Convert.ToInt32(_cky.DecryptString(m_ini.Read(
                       "st", "dsw", this.m_iniviwer_path), DECRYPTPASSWARD));
                }
                if (_se != string.Empty)
                {
                    _dbtimeout.ndbLogExtractionTimeOut  = Convert.ToInt32(_cky.DecryptString(m_ini.Read(
                       "st", "dse", this.m_iniviwer_path), DECRYPTPASSWARD));
                }
                if (_ss != string.Empty)
                {
                    _dbtimeout.ndbSummaryTimeOut  = Convert.ToInt32(_cky.DecryptString(m_ini.Read(
                       "st", "dss", this.m_iniviwer_path), DECRYPTPASSWARD));
                }
            }
            catch (Exception)
            {
            }

            return (_dbtimeout);
        }

        #endregion

        #region "メール送信先情報、サマリ情報、履歴情報読込"
        /// <summary>
        /// Splits a byte buffer into UTF-16 little-endian ("Unicode") lines. A line ends at a 0x0A
        /// byte followed by 0x00. Bytes whose next byte is DECRYPTIONCODE are dropped. The last
        /// byte is never examined, and text after the final line break is not returned.
        /// </summary>
        private String[] GetNewLineData(byte[] _bytes)
        {
            List<byte> _tmpData = new List<byte>();
            List<string> _tmpRet = new List<string>();

            for (int i = 0; i < _bytes.Length; i++)
            {
                // Stops one byte short of the end, so bytes[i + 1] stays in range.
                if (i != (_bytes.Length - 1))
                {
                    if ((_bytes[i] == 0x0a) && (_bytes[i + 1] == 0x00))
                    {
                        // The 0x00 that ends the previous 0x0A 0x00 pair was buffered as this
                        // line's first byte; removing it keeps the remaining bytes aligned to
                        // two-byte UTF-16 units.
                        _tmpData.RemoveAt(0);
                        _tmpRet.Add(Encoding.GetEncoding("Unicode").GetString(_tmpData.ToArray()));
                        // The buffer is cleared so the next line starts empty; the 0x0A itself is
                        // never added.
                        _tmpData.Clear();
                    }
                    else if (_bytes[i + 1] == DECRYPTIONCODE)
                    {

                    }
                    else
                    {
                        _tmpData.Add(_bytes[i]);
                    }
                }
            }

            return (_tmpRet.ToArray());
        }

        /// <summary>
        /// サマリ情報読込
        /// </summary>
        /// <returns>サマリ情報クラス</returns>
        public SummaryData[] ReadSummaryData()
        {
            #region "ファイル読込"
            // Returns an empty array when the summary file does not exist.
            clsFile file = new clsFile();
            string[] _tmpc ;
            SummaryData[] _summary = new SummaryData[] { };
            file.FilePath = this.m_summarypath;

            try
            {
                if (File.Exists(this.m_summarypath))
                {
                    _tmpc = file.FileLineRead();
                    // The array is sized to the line count first. If a later line fails, the catch
                    // logs it and the entries from that point on are null.
                    _summary = new SummaryData[_tmpc.Length];
                    for (int i = 0; i < _tmpc.Length; i++)
                    {
                        _summary[i] = new SummaryData();
                        // Splitting on commas means a comma inside a field shifts the later
                        // columns. A line with fewer than six fields throws
                        // IndexOutOfRangeException.
                        string[] _tmpc2 = _tmpc[i].Split(',');
                        
                        DateTime dt;
                        // A date that does not parse is stored as default(DateTime) instead of
                        // failing the whole read.
                        if (DateTime.TryParse(_tmpc2[0],out dt))
                        {
                            _summary[i].Date = dt;
                        }
                        else
                        {
                            _summary[i].Date = new DateTime();
                        }
                        
                        _summary[i].Name = _tmpc2[1];
                        _summary[i].CHName = _tmpc2[2];
                        _summary[i].Value = _tmpc2[3];
                        _summary[i].Unit = _tmpc2[4];
                        _summary[i].Contents = _tmpc2[5];
                      
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the records built so far are returned.
                DebugLog("ReadSummaryData", ex);

            }
            #endregion
          
            return (_summary);
        }

        /// <summary>
        /// サマリ情報書込
        /// </summary>
        /// <param name="_summary">サマリ情報クラス</param>
        public void WriteSummaryData(SummaryData _summary)
        {
            #region "ファイル書込"
            clsFile file = new clsFile();
            try
            {
                file.FilePath = this.m_summarypath;


                string _st = string.Empty;
                if (_summary.Date < Convert.ToDateTime("2000/01/01 00:00:00"))
                {
                    DateTime dateTime = _summary.Date;
                    dateTime.ToString("yyyy/MM/dd HH:mm:ss");
                }


                // The date is written as "yyyy/MM/dd HH:mm:ss", which DateTime.TryParse in
                // ReadSummaryData accepts. The six fields end with "\n", forming one record line.
                _st = _summary.Date.ToString("yyyy/MM/dd HH:mm:ss") + "," //開始時刻
                    + _summary.Name + "," //計測管理名称
                    + _summary.CHName + "," //計測管理名称（元データ）
                    + _summary.Value + "," //計測値
                    + _summary.Unit + ","//単位
                    + _summary.Contents + "\n"; //内容
 

                // The record goes to FileAddWrite; the string overload below uses FileWrite
                // instead.
                file.FileAddWrite(_st);

            }
            catch (Exception ex)
            {
                DebugLog("WriteSummaryData", ex);
            }

            #endregion


        }

        /// <summary>
        /// サマリ情報書込
        /// </summary>
        /// <param name="text">書込む文字列</param>
        public void WriteSummaryData(String text)
        {
            #region "ファイル書込"
            clsFile file = new clsFile();
            try
            {
                file.FilePath = this.m_summarypath;
                

                string _st = text;

                // The caller's text is passed to FileWrite unchanged, so it must already use the
                // six-field line layout if ReadSummaryData is to read it.
                file.FileWrite(_st);

            }
            catch (Exception ex)
            {
                DebugLog("WriteSummaryData", ex);
            }

            #endregion

        }

        public void DebugLog(System.Exception ex)
        {
        
            // Uses the name of the method that threw as the log title.
            DebugLog(ex.TargetSite.Name, ex);
        }
        public void DebugLog(string title,System.Exception ex)
        {
     
            string _str = string.Empty;
            clsLogFile logFile = new clsLogFile();
            // Only the exception message is logged; no stack trace or inner exception is recorded.
            _str = ex.Message;
            logFile.LogWrite(title, _str);
        }

     
        #endregion
    } 
}
