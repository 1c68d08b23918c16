/*
 * Shows one of four help pages in a text field, reading each page's text from its TextAsset on
 * first visit and caching it. The dialog's open delegate shows page 0 on the first opening and
 * enables the close button; the close delegate disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour
{
	public Text itsHelpField;					// ヘルプ文章表示フィールド
	public TextAsset[] itsHelpText = new TextAsset[4];
	public UiButtonSwitcher[] itsPageButton = new UiButtonSwitcher[4];
	public UiButtonSwitcher itsCloseButton;

	string[] itsHelpString = new string[] { "", "", "", "" };
	int itsCurrentPage = -1;					// 現在のページ


	#region ヘルプダイアログ展開/終了
	void Start()
	{
		//== デリゲートの初期化 ==//
		GetComponent<DialogAction>().SetDialogDelegate( OpenHelp, CloseHelp );
	}


	public void OpenHelp()
	{
		//== ダイアログ展開完了後に最初のページ表示 ==//
		if ( itsCurrentPage < 0 ) {
			MovePage( 0 );
		}
		itsCloseButton.SetInteractable( true );
	}


	public void CloseHelp()
	{
		itsCloseButton.SetInteractable( false );
	}
	#endregion


	#region ページ切替
	public void MovePage( int thePage )
	{
		// Choosing the page already shown does nothing, and thePage must be 0 to 3 to index the
		// arrays.
		if ( thePage != itsCurrentPage ) {
			//== 現在表示中のページ切替ボタン有効化 ==//
			if ( 0 <= itsCurrentPage ) {
				itsPageButton[itsCurrentPage].SetInteractable( true );
			}
			//== 新規表示するページを表示/切替ボタン無効化 ==//
			itsCurrentPage = thePage;
			// The shown page's own button is disabled, and the previously shown one was re-enabled
			// just above.
			itsPageButton[itsCurrentPage].SetInteractable( false );
			if ( itsHelpString[itsCurrentPage] == "" ) {
				//== テキストファイルから文章を取得 ==//
				itsHelpString[itsCurrentPage] = itsHelpText[itsCurrentPage].text;
			}
			itsHelpField.text = itsHelpString[itsCurrentPage];
		}
	}
	#endregion
}
