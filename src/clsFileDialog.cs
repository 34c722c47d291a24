/*
 * Holds file dialog settings in fields exposed through properties, and copies them onto a new
 * OpenFileDialog or SaveFileDialog on each open or save call. Settings persist on the instance
 * between calls, so the caller sets properties first and then calls fnc_strOpenFile or
 * fnc_strSaveFile. Each call returns the chosen path. It returns an empty string when the user
 * cancels, or when an exception is caught, in which case the message is first shown in an error
 * box.
 */
using System;
using System.Windows.Forms;

    /// <summary>
    /// Windowsのファイル選択ダイアログを表示するクラス
    /// </summary>
public class clsFileDialog
{
    private string m_Title = "";
    private string m_InitialDirectory = "";
    private string m_FileName = "";
    private string m_Filter = "";
    /// <summary>
    /// Filter indexes are one-based, so the default of 1 selects the first description and pattern
    /// pair of m_Filter.
    /// </summary>
    private int m_FilterIndex = 1;
    private bool m_RestoreDirectory;
    private bool m_Multiselect;
    private bool m_ShowHelp;
    private bool m_ShowReadOnly;
    private bool m_ReadOnlyChecked = true;
    /// <summary>
    /// These defaults of true mean that, unless changed, the dialog rejects names of files or
    /// folders that do not exist, appends the filter's extension when a typed name has none, and
    /// checks names for validity.
    /// </summary>
    private bool m_CheckFileExists = true;
    private bool m_CheckPathExists = true;
    private bool m_AddExtension = true;
    private bool m_ValidateNames = true;

    /// <summary>
    /// タイトル
    /// </summary>
    public string p_Title
    {
        get
        {
            return m_Title;
        }
        set
        {
            m_Title = value;
        }
    }

    /// <summary>
    /// 初期表示フォルダ
    /// </summary>
    public string p_InitialDirectory
    {
        get
        {
            return m_InitialDirectory;
        }
        set
        {
            m_InitialDirectory = value;
        }
    }

    /// <summary>
    /// 検索ファイル名
    /// </summary>
    public string p_FileName
    {
        get
        {
            return m_FileName;
        }
        set
        {
            m_FileName = value;
        }
    }

    /// <summary>
    /// フィルタ（拡張子指定）
    /// </summary>
    public string p_Filter
    {
        get
        {
            return m_Filter;
        }
        set
        {
            m_Filter = value;
        }
    }

    /// <summary>
    /// フィルタインデックス
    /// </summary>
    public int p_FilterIndex
    {
        get
        {
            return m_FilterIndex;
        }
        set
        {
            m_FilterIndex = value;
        }
    }

    /// <summary>
    /// ディレクトリを復元するか
    /// </summary>
    public bool p_RestoreDirectory
    {
        get
        {
            return m_RestoreDirectory;
        }
        set
        {
            m_RestoreDirectory = value;
        }
    }

    /// <summary>
    /// 複数ファイル選択
    /// </summary>
    public bool p_Multiselect
    {
        get
        {
            return m_Multiselect;
        }
        set
        {
            m_Multiselect = false;
        }
    }

    /// <summary>
    /// ヘルプボタンの強制
    /// </summary>
    public bool p_ShowHelp
    {
        get
        {
            return m_ShowHelp;
        }
        set
        {
            m_ShowHelp = false;
        }
    }

    /// <summary>
    /// 読み取り専用ボタンの強制
    /// </summary>
    public bool p_ShowReadOnly
    {
        get
        {
            return m_ShowReadOnly;
        }
        set
        {
            m_ShowReadOnly = value;
        }
    }

    public bool p_ReadOnlyChecked
    {
        get
        {
            return m_ReadOnlyChecked;
        }
        set
        {
            m_ReadOnlyChecked = value;
        }
    }

    /// <summary>
    /// ファイル名が存在しない場合の警告
    /// </summary>
    public bool p_CheckFileExists
    {
        get
        {
            return m_CheckFileExists;
        }
        set
        {
            m_CheckFileExists = value;
        }
    }

    /// <summary>
    /// パス名が存在しない場合、警告
    /// </summary>
    public bool p_CheckPathExists
    {
        get
        {
            return m_CheckPathExists;
        }
        set
        {
            m_CheckPathExists = value;
        }
    }

    /// <summary>
    /// 拡張子を追加するか
    /// </summary>
    public bool p_AddExtension
    {
        get
        {
            return m_AddExtension;
        }
        set
        {
            m_AddExtension = value;
        }
    }

    /// <summary>
    /// 妥当なファイル名かの確認をする
    /// </summary>
    public bool p_ValidateNames
    {
        get
        {
            return m_ValidateNames;
        }
        set
        {
            m_ValidateNames = value;
        }
    }

    /// <summary>
    /// 選択したファイル名を返す
    /// </summary>
    /// <returns>選択したファイル名</returns>
    public string fnc_strOpenFile()
    {
        // Passes a null owner to the overload below, so the dialog is shown without an explicit
        // owner form.
        return fnc_strOpenFile(null);
    }

    /// <summary>
    /// ファイルリスト表示
    /// </summary>
    /// <param name="owner">オーナーフォーム</param>
    /// <returns>選択したファイル名</returns>
    public string fnc_strOpenFile(Form owner)
    {
        try
        {
            // --初期化
            OpenFileDialog ofd = new OpenFileDialog();
            // Every setting is copied afresh on each call, so a property changed between two calls
            // takes effect on the next dialog shown.
            ofd.Title = m_Title;
            ofd.InitialDirectory = m_InitialDirectory;
            ofd.FileName = m_FileName;
            // The filter must be description|pattern pairs, for example "Text|*.txt|All|*.*". A
            // value with an odd number of parts throws here, and the catch below reports it.
            ofd.Filter = m_Filter;
            // With the example filter above, an index of 2 preselects the All (*.*) entry.
            ofd.FilterIndex = m_FilterIndex;
            ofd.RestoreDirectory = m_RestoreDirectory;
            ofd.Multiselect = m_Multiselect;
            ofd.ShowHelp = m_ShowHelp;
            ofd.ShowReadOnly = m_ShowReadOnly;
            ofd.ReadOnlyChecked = m_ReadOnlyChecked;
            ofd.CheckFileExists = m_CheckFileExists;
            ofd.CheckPathExists = m_CheckPathExists;
            ofd.AddExtension = m_AddExtension;
            ofd.ValidateNames = m_ValidateNames;
            ofd.RestoreDirectory = m_RestoreDirectory;

            // Blocks until the dialog closes. Only OK yields a path, and Cancel or any other
            // result falls through to the empty string.
            if (ofd.ShowDialog(owner) == DialogResult.OK)
            {
                // FileName holds the full path of the choice, and when several files are selected
                // it holds only the first of them.
                return ofd.FileName;
            }
            ofd.Dispose();
            // An empty string marks both a cancelled dialog and a failure, so callers test for it
            // rather than for null.
            return "";
        }
        catch (Exception e)
        {
            // Any exception from setting up or showing the dialog is shown to the user and not
            // rethrown, so the caller only sees the empty return.
            MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "";
        }
    }

    /// <summary>
    /// 保存対象のファイル名取得
    /// </summary>
    public string fnc_strSaveFile()
    {
        // Passes a null owner, as the parameterless open overload does.
        return fnc_strSaveFile(null);
    }

    public string fnc_strSaveFile(Form owner)
    {
        try
        {
            // SaveFileDialog has no multi-select or read-only options, so those settings are not
            // copied onto it.
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Title = m_Title;
            sfd.InitialDirectory = m_InitialDirectory;
            sfd.FileName = m_FileName;
            sfd.Filter = m_Filter;
            sfd.FilterIndex = m_FilterIndex;
            sfd.RestoreDirectory = m_RestoreDirectory;
            sfd.ShowHelp = m_ShowHelp;
            sfd.CheckFileExists = m_CheckFileExists;
            sfd.CheckPathExists = m_CheckPathExists;
            sfd.AddExtension = m_AddExtension;
            sfd.ValidateNames = m_ValidateNames;
            sfd.RestoreDirectory = m_RestoreDirectory;

            // Only OK returns the name the user entered, including any extension added when
            // AddExtension is on.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                return sfd.FileName;
            }
            sfd.Dispose();
            return "";
        }
        catch (Exception e)
        {
            // As with opening, the error is shown in a box and the caller receives an empty
            // string.
            MessageBox.Show(e.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "";
        }
    }
}
