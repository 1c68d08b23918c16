/*
 * Lets the player swap which three of seven colours are used: clicking a selected colour marks it
 * active and blinks the others, then clicking an unselected one swaps the two. The choice is read
 * from PlayerPrefs in Start and repaired to colours 0 to 2 unless it holds exactly three. It is
 * then passed to GameCellAction. Swaps set itsDirtyFlag and are saved when CloseDialog runs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps which three of the seven piece colours are chosen and stores them as one bit per colour,
/// colour 0 in the lowest bit, so 0x07 means colours 0 to 2.
/// </summary>
public class ColorSetSelector : MonoBehaviour
{
	#region メインコンテンツ
	/// <summary>
	/// There are seven colour buttons indexed by colour number, and every loop here expects all
	/// seven to be assigned.
	/// </summary>
	public ColorSelectorAction[] itsSelector = new ColorSelectorAction[7];		// ゲームコンテンツ


	private void Start()
	{
		//== 設定データ（ビット列）の読み込み ==//
		int theCharSet = PlayerPrefs.GetInt( itsPrefsKey, 0x100 );
		byte[] theBitField = new byte[] { 0x00 };
		int[] theSelectIndex = new int[7];
		int theIndexNum = 0;

		// A missing key yields 0x100, which lies outside one byte, so it is treated as no saved
		// choice and replaced by 0x07.
		if ( 0xff < theCharSet ) {
			theCharSet = 0x07;
			itsDirtyFlag = true;
		}
		BitArreyUtil.SetInt( theBitField, 0, 8, theCharSet );
		for ( int i = 0; i < 7; i++ ) {
			// Bit position 7 - i holds colour i, so only the seven low bits are examined and the
			// 0x80 bit never counts as a colour.
			if ( BitArreyUtil.GetBit( theBitField, 7 - i ) ) {
				itsSelectorStatus[i] = TypeSelected;
				theSelectIndex[theIndexNum] = i;
				theIndexNum++;
			}
			else {
				itsSelectorStatus[i] = TypeUnselect;
			}
		}
		// Zero, one, two or more than three set bits fall back to colours 0, 1 and 2 and mark the
		// data for saving. For example, a stored 0x0F has four bits and is replaced by 0x07.
		if ( theIndexNum != 3 ) {
			for ( int i = 0; i < 7; i++ ) {
				itsSelectorStatus[i] = ( i < 3 ) ? TypeSelected : TypeUnselect;
			}
			for ( int i = 0; i < 3; i++ ) {
				theSelectIndex[i] = i;
			}
			BitArreyUtil.SetInt( theBitField, 0, 8, 0x07 );
			theIndexNum = 3;
			itsDirtyFlag = true;
		}

		for ( int i = 0; i < 7; i++ ) {
			itsSelector[i].Setup( i, SelectorClicked, ( itsSelectorStatus[i] == TypeSelected ) );
		}

		//== 設定データ（ビット列）に訂正が必要な場合は保存 ==//
		if ( itsDirtyFlag ) {
			// Saves positions 1 to 7, which are the low seven bits, so 0x07 is stored as 7.
			theCharSet = BitArreyUtil.GetInt( theBitField, 1, 7 );
			PlayerPrefs.SetInt( itsPrefsKey, theCharSet );
			itsDirtyFlag = false;
		}

		// Passes the first three chosen colours in ascending order, and they reach GameCellAction
		// after a 0.1 s delay.
		StartCoroutine( "LoadPrefsSequence", theSelectIndex );
	}
	#endregion


	#region 設定データの読み込み
	bool itsDirtyFlag;

	private IEnumerator LoadPrefsSequence( int[] theSelectIndex )
	{
		yield return new WaitForSeconds( 0.1f );

		GameCellAction.SetCharType( theSelectIndex[0], theSelectIndex[1], theSelectIndex[2] );
	}
	#endregion


	#region 入力ロジック
	const int TypeUnselect = 0;
	const int TypeActive = 1;
	const int TypeSelected = 2;

	int[] itsSelectorStatus = new int[] { TypeSelected, TypeSelected, TypeSelected, TypeUnselect, TypeUnselect, TypeUnselect, TypeUnselect };
	/// <summary>
	/// Holds the index of the colour picked for swapping, or -1 when no swap is pending.
	/// </summary>
	int itsActiveColor = -1;

	private void SelectorClicked( int theId )
	{
		if ( itsActiveColor < 0 ) {
			//== 選択している色が無い状態の処理 ==//
			if ( itsSelectorStatus[theId] == TypeSelected ) {
				//== 選択した色を入れ替えるので非アクティブそれ以外の色はアクティブ ==//
				itsActiveColor = theId;
				itsSelectorStatus[theId] = TypeActive;
				for ( int i = 0; i < 7; i++ ) {
					// Enables the unselected colours and the active one, and disables the other
					// two selected ones.
					itsSelector[i].SetActive( itsSelectorStatus[i] < TypeSelected );
				}
				//== 非アクティブ表示シーケンス起動 ==//
				StartCoroutine( "ActiveSequence" );
			}
		}
		else {
			//== 選択している色がある状態の処理 ==//
			if ( itsSelectorStatus[theId] < TypeSelected ) {
				//== 非アクティブ表示を終了 ==//
				StopCoroutine( "ActiveSequence" );
				//== 選択する色を交換するので入れ替えてアクティブ解除 ==//
				itsSelectorStatus[itsActiveColor] = TypeUnselect;
				// Status below TypeSelected includes the active colour itself. Clicking it again
				// marks it unselected and then selected, so the choice is unchanged but still
				// marked dirty.
				itsSelectorStatus[theId] = TypeSelected;
				itsActiveColor = -1;
				// After a swap, only the three selected colours stay visible and enabled.
				for ( int i = 0; i < 7; i++ ) {
					if ( itsSelectorStatus[i] == TypeSelected ) {
						itsSelector[i].SetVisible( true );
						itsSelector[i].SetActive( true );
					}
					else {
						itsSelector[i].SetVisible( false );
						itsSelector[i].SetActive( false );
					}
				}
				//== 色が入れ替えられたら設定データは修正必要 ==//
				itsDirtyFlag = true;
			}
		}
	}
	#endregion


	#region 非アクティブ表示シーケンス
	private IEnumerator ActiveSequence()
	{
		while ( true ) {
			for ( int i = 0; i < 7; i++ ) {
				// Blinks the unselected colours and the active one, 0.125 s off and 0.125 s on,
				// until SelectorClicked or CloseDialog stops it.
				if ( itsSelectorStatus[i] < TypeSelected ) {
					itsSelector[i].SetVisible( false );
				}
			}
			yield return new WaitForSeconds( 0.125f );

			for ( int i = 0; i < 7; i++ ) {
				if ( itsSelectorStatus[i] < TypeSelected ) {
					itsSelector[i].SetVisible( true );
				}
			}
			yield return new WaitForSeconds( 0.125f );
		}
	}
	#endregion


	#region ダイアログオープン/クローズ外部I/F
	public void OpenDialog()
	{
		//== 色選択ボタン有効化 ==//
		for ( int i = 0; i < 7; i++ ) {
			itsSelector[i].SetActive( itsSelectorStatus[i] == TypeSelected );
		}
	}

	public void CloseDialog()
	{
		//== 色入れ替え操作は強制的に解消 ==//
		if ( 0 <= itsActiveColor ) {
			// A pending swap is cancelled by making the active colour selected again, so
			// cancelling leaves the choice as it was.
			StopCoroutine( "ActiveSequence" );
			itsSelectorStatus[itsActiveColor] = TypeSelected;
			itsActiveColor = -1;
			for ( int i = 0; i < 7; i++ ) {
				itsSelector[i].SetVisible( itsSelectorStatus[i] == TypeSelected );
			}
		}

		//== 色選択ボタン無効化 ==//
		foreach ( ColorSelectorAction i in itsSelector ) {
			i.SetActive( false );
		}

		//== 色が変更されていたら設定データを保存する ==//
		if ( itsDirtyFlag ) {
			ColorChanged();
			itsDirtyFlag = false;
		}
	}
	#endregion


	#region 設定データの保存と色データの変更
	const string itsPrefsKey = "UserPrefs_CharSet";

	void ColorChanged()
	{
		//== 文字色データを取得してビット列に書き込み ==//
		int[] theSelectIndex = new int[3];
		byte[] theBitField = new byte[] { 0x00 };
		int theIndexNum = 0;

		BitArreyUtil.SetInt( theBitField, 0, 8, 0x00 );
		for ( int i = 0; i < 7; i++ ) {
			if ( itsSelectorStatus[i] == TypeSelected ) {
				BitArreyUtil.SetBit( theBitField, 7 - i, true );
				theSelectIndex[theIndexNum] = i;
				theIndexNum++;
				// Stops after the third selected colour; fewer than three fall back to colours 0
				// to 2 below.
				if ( 2 < theIndexNum ) {
					break;
				}
			}
		}
		if ( theIndexNum < 3 ) {
			theSelectIndex[0] = 0;
			theSelectIndex[1] = 1;
			theSelectIndex[2] = 2;
			BitArreyUtil.SetInt( theBitField, 0, 8, 0x07 );
		}

		//== 文字色データのオブジェクトを更新 ==//
		GameCellAction.SetCharType( theSelectIndex[0], theSelectIndex[1], theSelectIndex[2] );

		//== 文字色データ（ビット列）を保存 ==//
		PlayerPrefs.SetInt( itsPrefsKey, BitArreyUtil.GetInt( theBitField, 1, 7 ) );
	}
	#endregion
}
