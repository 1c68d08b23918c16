/*
 * Connects the settings dialog's open and close delegates to the setting controls on the same
 * object. Opening enables the volume slider, the screen size controls, the colour palette and the
 * close button, and closing reverses this.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
	public UiButtonSwitcher itsCloseButton;

	ColorSetSelector itsColorSetSelector;
	AudioVolumeSettingSd itsAudioVolumeSetting;
	ScreenSizeSelectorTg itsScreenSizeSelector;


	private void Start()
	{
		//==== デリゲートの初期化 ====//
		GetComponent<DialogAction>().SetDialogDelegate( OpenSetting, CloseSetting );

		//==== 設定操作コンポーネントの取得 ====//
		itsColorSetSelector = GetComponent<ColorSetSelector>();
		itsAudioVolumeSetting = GetComponent<AudioVolumeSettingSd>();
		itsScreenSizeSelector = GetComponent<ScreenSizeSelectorTg>();
	}


	public void OpenSetting()
	{
		//==== 各タグの初期化 ====//
		itsAudioVolumeSetting.SetOperationAvail( true );
		itsScreenSizeSelector.SetOperationAvail( true );

		//==== 文字色パレットの展開 ====//
		itsColorSetSelector.OpenDialog();

		//==== 設定終了ボタンを操作可能にする ====//
		itsCloseButton.SetInteractable( true );
	}


	/// <summary>
	/// Disables the close button first. The palette's CloseDialog then cancels any pending colour
	/// swap and saves a changed choice before the other controls are switched off.
	/// </summary>
	public void CloseSetting()
	{
		//==== 設定終了ボタン無効化 ====//
		itsCloseButton.SetInteractable( false );

		//==== 文字色パレットを閉じる ====//
		itsColorSetSelector.CloseDialog();

		//==== 各タグを終了 ====//
		itsAudioVolumeSetting.SetOperationAvail( false );
		itsScreenSizeSelector.SetOperationAvail( false );
	}
}
