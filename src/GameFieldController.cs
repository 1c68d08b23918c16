/*
 * Runs a game of seven turns on a board of 100 cells. Start creates the cells, parks them in
 * 11-wide rows below the grid, and wires cell hits and timer timeouts into this class. Each turn,
 * cell 99, the target, gets a new disguise, all cells are shuffled onto a 10 by 10 grid, and the
 * sequence waits until itsWaitStatus leaves 0. CellHit sets it to 1; TimeOut sets it to 2 and ends
 * the game early. At the end the timer shows the result and the return callback fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFieldController : MonoBehaviour {

	#region ATTRIBUTE

	public GameObject itsGameCellPrefab;

	public GameTimerController itsGameTimer;
	public TurnDisplayController itsTurnDisplay;

	private GameCellController[] itsGameCell = new GameCellController[100];
	private Vector3[] itsPositionTable = new Vector3[100];
	private int[] itsRandomTable = new int[100];

	private Transform itsTransform;		//!< トランスフォーム

	private GameCellAction itsTargetCell;	//!< 目標セルのアクション

	private int itsWaitStatus;			//!< 待機状態

	private System.Action itsReturnSignal;	//!< 戻りコールバック

	#endregion

	#region PROCEDURE

	void Awake() {
		for (int y = 0; y < 10; ++y) {
			for (int x = 0; x < 10; ++x) {
				itsPositionTable[y * 10 + x] = new Vector3(x, y);
			}
		}
		for (int i = 0; i < 100; ++i) {
			itsRandomTable[i] = i;
		}
	}

	// Use this for initialization
	void Start() {
		itsTransform = transform;
		GameObject theObject;
		for (int i = 0; i < 100; ++i) {
			theObject = Object.Instantiate(itsGameCellPrefab);
			theObject.name = "GameCell" + i.ToString("D2");
			Transform theTransform = theObject.transform;
			theTransform.parent = itsTransform;
			// This parking position is set before SetUp so that GameCellController records it as
			// the cell's home for ReplaceCell; cell 23, for example, parks at (1, -5).
			theTransform.localPosition = new Vector3(i % 11, -3 - i / 11);
			itsGameCell[i] = theObject.GetComponent<GameCellController>();
			itsGameCell[i].SetUp(i);
		}
		itsTargetCell = itsGameCell[99].RefCellAction();
		GameCellAction.SetCellHitDelegate(CellHit);
		itsGameTimer.SetTimeOutDelegate(TimeOut);
	}

	//! ゲームスタート
	public void GameStart() {
		StartCoroutine("GameSequence");
	}

	private IEnumerator GameSequence() {
		yield return null;
		itsGameTimer.GameStart();
		itsTurnDisplay.GameStart();
		for (int theTurn = 0; theTurn < 7; ++theTurn) {
			yield return new WaitForSeconds(0.2f);
			itsWaitStatus = 0;	// for ENTER TURN
			itsGameTimer.TurnStart(theTurn);
			itsTurnDisplay.TurnStart(theTurn);
			NewTurn();
			// Waits first for a hit or a timeout, then for the timer's marker to finish returning.
			yield return new WaitWhile(() => itsWaitStatus == 0);
			yield return new WaitWhile(itsGameTimer.RefBusy);
			yield return new WaitForSeconds(0.1f);
			EndTurn();
			yield return new WaitForSeconds(0.1f);
			if (itsWaitStatus == 2) break;
		}

		// Status 1 here means the seventh turn ended in a hit, because a timeout breaks out of the
		// loop with status 2.
		if (itsWaitStatus == 1) {
			AudioClipPlayer.PlayEnd();
		}
		yield return new WaitForSeconds(0.2f);
		itsTurnDisplay.GameEnd();
		itsGameTimer.GameEnd();
		yield return new WaitForSeconds(0.5f);
		itsGameTimer.ShowResult();
		itsReturnSignal();
	}

	//! ターンスタート
	private void NewTurn() {
		itsTargetCell.NewTurn();

		// セルの並び順をシャッフル
		for (int i = 0; i < 100; ++i) {
			// Range(0, 99) yields 0–98, and the bump skips i, so each slot swaps with one of the
			// other 99 slots.
			int theIndex = Random.Range(0, 99);
			if (i <= theIndex) ++theIndex;	// 自分とは順番を変えない
			int theTemp = itsRandomTable[i];
			itsRandomTable[i] = itsRandomTable[theIndex];
			itsRandomTable[theIndex] = theTemp;
		}
		for (int i = 0; i < 100; ++i) {
			itsGameCell[i].PlaceCell(itsPositionTable[itsRandomTable[i]]);
		}
	}

	//!ターンエンド
	private void EndTurn() {
		for (int i = 0; i < 100; ++i) {
			itsGameCell[i].ReplaceCell();
		}
	}

	//! セルが選択された
	private void CellHit() {
		if (itsWaitStatus == 0) {
			itsGameTimer.TimerStop();
			itsWaitStatus = 1;
		}
	}

	//! タイムアウト
	private void TimeOut() {
		if (itsWaitStatus == 0) {
			itsTargetCell.TimeOut();
			itsWaitStatus = 2;
		}
	}

	//! ゲーム終了
	public void GameQuit() {
		itsGameTimer.GameQuit();
	}

	//! リターンコールバックの登録
	public void SetReturnDelegate(System.Action theDelegate) {
		itsReturnSignal = theDelegate;
	}

	#endregion

}
