using System;
using System.Windows.Forms;
using System.IO;


/// <summary>フォルダ選択ウインドウ（FolderBrowserDialog コンポーネント）クラス</summary>
/// <example>「clsFolderDialog _objFolder = new clsFolderDialog(); _objFolder.p_Title="処理"; _objFolder.p_SelectedPath = @"C:\";」として使用する</example>
class clsFolderDialog
{

	/// <summary>フォルダダイアログのタイトル</summary>
	private string m_Title = "フォルダを指定してください。";
	/// <summary>セットされたフォルダ名</summary>
	private string m_SelectedPath = @"C:\";
	/// <summary>フォルダの新規作成ボタンを表示するかどうか</summary>
	private bool m_ShowNewFolderButton = true;


    /// <summary>
    /// フォルダダイアログのタイトル
    /// </summary>
    /// <value>(string型)タイトル</value>
    /// <returns>タイトル</returns>
    /// <remarks></remarks>
    /// <example>「clsFolderDialog _objFolder = new clsFolderDialog(); _objFolder.p_Title="処理";」として使用する</example>
	public string p_Title
	{
		get { return m_Title; }
		set { m_Title = value; }
	}



	/// <summary>
	/// セットされたフォルダ名
	/// </summary>
	/// <value>(string型)フォルダ名</value>
	/// <returns>フォルダ名</returns>
	/// <remarks></remarks>
	/// <example>「clsFolderDialog _objFolder = new clsFolderDialog(); _objFolder.p_SelectedPath = @"C:\";」として使用する</example>
	public string p_SelectedPath
	{
		get { return m_SelectedPath; }
		set { m_SelectedPath = value; }
	}


	/// <summary>
	/// フォルダの新規作成ボタンを表示するかどうか
	/// </summary>
	/// <value>True:表示する  False:表示しない</value>
	/// <returns></returns>
	/// <remarks>既定はTrue</remarks>
	/// <example>「_objFolder.p_ShowNewFolderButton = true;」</example>
	public bool p_ShowNewFolderButton
	{
		get { return m_ShowNewFolderButton; }
		set { m_ShowNewFolderButton = value; }
	}





	/// <summary>
	/// フォルダ選択ウインドウを開く
	/// </summary>
	/// <returns>選択されたフォルダ名</returns>
	/// <remarks></remarks>
	/// <example>「StrRet = _objFolder.fnc_OpenFolder()」として使用する</example>
	public string fnc_OpenFolder()
	{
		// Returns the chosen folder, or an empty string when the dialog is closed without OK, so
		// callers must check for empty.
		string _fnc_OpenFolder = string.Empty;
		FolderBrowserDialog _objFolderDialog = new FolderBrowserDialog();

		//タイトルを設定する
		_objFolderDialog.Description = m_Title;

		//ルートディレクトリを指定する
		//（指定しない場合はデスクトップが初期値になる？）
		_objFolderDialog.RootFolder = Environment.SpecialFolder.Desktop;

		//デフォルトのフォルダを指定する(最初は、カレントと同じ値にしておこう）
		if (Directory.Exists(m_SelectedPath))
		{
			_objFolderDialog.SelectedPath = m_SelectedPath;
		}

		//フォルダの新規作成ボタンを表示するかを指定する
		_objFolderDialog.ShowNewFolderButton = m_ShowNewFolderButton;


		//ダイアログを表示する

		if(_objFolderDialog.ShowDialog() == DialogResult.OK)
		{
			Console.WriteLine(_objFolderDialog.SelectedPath);//選択されたフォルダのパスを出力する

            // m_SelectedPath is not updated here. To reopen at the chosen folder, the caller must
            // assign p_SelectedPath.
            _fnc_OpenFolder = _objFolderDialog.SelectedPath;

		}
		else
		{
			_fnc_OpenFolder = string.Empty;
		}

		return _fnc_OpenFolder;

	}// public string fnc_OpenFolder()

}// class clsFolderDialog
