/*
 * Runs the title menu. The opening enables mouse dispatch and the menu buttons after 0.2 seconds.
 * Each command first disables the buttons, then after a short delay hides the menu and opens the
 * game, the settings dialog or the help dialog. The game field and both dialogs call ReturnToMenu
 * when done, which re-enables the buttons and shows the panel again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMasterController : MonoBehaviour {

	#region ATTRIBUTE

	public GameObject itsMenuPanel;				//!<メニューパネル

	public GameFieldController itsGameField;	//!<ゲームフィールドコントローラー

	public DialogAction itsSettingDialog;	//!< 設定ダイアログ
	public DialogAction itsHelpDialog;		//!< ヘルプダイアログ

	private UiButtonSwitcher[] itsMenuButtons;	//!<メニュー（ボタン）

	#endregion

	#region PROCEDURE

	// Use this for initialization
	void Start () {
		// Buttons are gathered only once here, so buttons added to the panel later are not
		// switched by StartMenu or StopMenu.
		itsMenuButtons = itsMenuPanel.GetComponentsInChildren<UiButtonSwitcher>();
		itsGameField.SetReturnDelegate(ReturnToMenu);
		itsSettingDialog.SetReturnDelegate(ReturnToMenu);
		itsHelpDialog.SetReturnDelegate(ReturnToMenu);
		StartCoroutine("OpeningSequence");
	}

	private IEnumerator OpeningSequence() {
		yield return new WaitForSeconds(0.2f);
		GetComponent<MouseClickDispatcher>().SetActive(true);
		StartMenu();
	}

	//! メニューを有効化する
	private void StartMenu() {
		foreach (var theButton in itsMenuButtons) {
			theButton.SetInteractable(true);
		}
	}

	//! メニューを無効化する
	private void StopMenu() {
		foreach (var theButton in itsMenuButtons) {
			theButton.SetInteractable(false);
		}
	}

	//! メニューに戻る
	private void ReturnToMenu() {
		StartMenu();
		itsMenuPanel.SetActive(true);
	}

	//! ゲームスタートコマンド
	public void CommandStart() {
		StopMenu();
		// Coroutines are started by name, so each string must match its method's name.
		StartCoroutine("GameStartSequence");
	}

	private IEnumerator GameStartSequence() {
		yield return new WaitForSeconds(0.2f);
		itsMenuPanel.SetActive(false);
		itsGameField.GameStart();
	}

	//! 設定コマンド
	public void CommandSetting() {
		StopMenu();
		StartCoroutine("GameSettingSequence");
	}

	private IEnumerator GameSettingSequence() {
		yield return new WaitForSeconds(0.2f);
		itsMenuPanel.SetActive(false);
		itsSettingDialog.OpenDialog();
	}

	//! ヘルプコマンド
	public void CommandHelp() {
		StopMenu();
		StartCoroutine("GameHelpSequence");
	}

	private IEnumerator GameHelpSequence() {
		yield return new WaitForSeconds(0.2f);
		itsMenuPanel.SetActive(false);
		itsHelpDialog.OpenDialog();
	}

	//! 終了コマンド
	public void CommandQuit() {
		StopMenu();
		// Quitting also turns mouse dispatch off, and only the opening sequence turns it on.
		GetComponent<MouseClickDispatcher>().SetActive(false);
		StartCoroutine("GameQuitSequence");
	}

	private IEnumerator GameQuitSequence() {
		yield return new WaitForSeconds(0.1f);
		itsGameField.GameQuit();
		yield return new WaitForSeconds(0.1f);
		// Application.Quit has no effect in the editor, so a message is printed instead.
		if (Application.isEditor) {
			print("QUIT");
		} else {
			Application.Quit();
		}
	}

	#endregion

}
