/*
 * Drives one board cell's look and click response, using sprite and color tables that every cell
 * shares statically. The first SetUp loads the sprite tables, builds a seven-color table and picks
 * three active entries through the character set. Each cell then shows the entry for its type,
 * which is its index divided by 33. Only the type 3 cell changes per turn: NewTurn gives it a
 * shape from one set entry and a color from another. A click on it while it is unmatched plays the
 * hit sound, restores its true color and raises the shared hit callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCellAction : MonoBehaviour {

	#region ATTRIBUTE

	/// <summary>
	/// Indexed by cell index so that SetCharType can refresh every registered cell; slots for cells
	/// never set up stay null.
	/// </summary>
	private static GameCellAction[] itsInstances = new GameCellAction[100];

	private static Sprite[] itsBodyTable = null;	//!< 本体のスプライトテーブル
	private static Sprite[] itsOverTable = null;	//!< オーバーレイのスプライトテーブル
	private static Color[] itsColorTable = null;	//!< カラーテーブル
	private static int[] itsCharSet = { 0, 1, 2 };	//!< キャラセット
	private static Color itsOutColor = new Color(0.2f, 0.2f, 0.2f);	//!< タイムアウト時の色

	private static Sprite[] itsBodySet;		//!< 本体のスプライトセット
	private static Sprite[] itsOverSet;		//!< オーバーレイのスプライトセット
	private static Color[] itsColorSet;		//!< カラーセット

	private SpriteRenderer itsSpriteRenderer;		//!< 本体のスプライトレンダラー
	private SpriteRenderer itsOverlayRenderer;		//!< オーバーのスプライトレンダラー

	private int itsType;				//!< 種類
	private int itsAssignmentType;		//!< 色の指定があるときの割り当て直接

	private bool itsMatchFlag = true;	//!< 正解済みフラグ

	private static System.Action itsCellHitSignal;	//!< クリック時のコールバック

	#endregion

	#region PROCEDURE

	void Awake() {
		itsSpriteRenderer = GetComponent<SpriteRenderer>();
		itsOverlayRenderer = transform.Find("CellOverlay").GetComponent<SpriteRenderer>();
	}

	// Use this for initialization
	void Start () {
		GetComponent<MouseClickReceiver>().SetDelegate(CellClicked, null, null, null);
	}

	//! セットアップ
	public void SetUp(int theCellIndex) {
		itsInstances[theCellIndex] = this;
		// Indices 0–32 give type 0, 33–65 give type 1, 66–98 give type 2, and only index 99 gives
		// type 3.
		itsType = theCellIndex / 33;
		// The static tables are built once, on the first SetUp, so GameSpriteProvider must already
		// have filled its tables.
		if (itsBodyTable == null) {
			itsBodyTable = GameSpriteProvider.GetCellBody();
			itsOverTable = GameSpriteProvider.GetCellOver();
			itsColorTable = new Color[7];
			itsColorTable[0] = new Color(0.9f, 0.0f, 0.0f);
			itsColorTable[1] = new Color(0.2f, 0.7f, 0.0f);
			itsColorTable[2] = new Color(0.25f, 0.5f, 1.0f);
			itsColorTable[3] = new Color(0.0f, 0.7f, 0.7f);
			itsColorTable[4] = new Color(0.8f, 0.0f, 0.8f);
			itsColorTable[5] = new Color(0.8f, 0.6f, 0.0f);
			itsColorTable[6] = new Color(0.7f, 0.7f, 0.7f);
			itsBodySet = new Sprite[3];
			itsOverSet = new Sprite[3];
			itsColorSet = new Color[3];
			SetCharSet();
		}
		CharTypeChanged();
	}

	private void CharTypeChanged() {
		// Types 0–2 show their active set entry, while type 3 shows table entry 6 until a turn
		// starts.
		if (itsType < 3) {
			itsSpriteRenderer.sprite = itsBodySet[itsType];
			itsOverlayRenderer.sprite = itsOverSet[itsType];
			itsSpriteRenderer.color = itsColorSet[itsType];
		} else {
			itsSpriteRenderer.sprite = itsBodyTable[6];
			itsOverlayRenderer.sprite = itsOverTable[6];
			itsSpriteRenderer.color = itsColorTable[6];
		}
	}

	//! ターンスタート
	public void NewTurn() {
		if (itsType == 3) {
			// theRandom is 0 or 1 and is bumped past itsAssignmentType, so the color slot always
			// differs from the shape slot. With assignment 1 and roll 1 the color becomes slot 2;
			// with assignment 2 and roll 0 it stays 0.
			int theRandom = Random.Range(0, 2);
			itsAssignmentType = Random.Range(0, 3);
			if (itsAssignmentType <= theRandom) theRandom += 1;
			itsSpriteRenderer.sprite = itsBodySet[itsAssignmentType];
			itsOverlayRenderer.sprite = itsOverSet[itsAssignmentType];
			itsSpriteRenderer.color = itsColorSet[theRandom];
			// While this flag is false, CellClicked treats a click as a hit.
			itsMatchFlag = false;
		}
	}

	//! タイムアウト
	public void TimeOut() {
		if (itsType == 3) {
			itsSpriteRenderer.color = itsOutColor;
			itsMatchFlag = true;
		}
	}

	//! クリック時のコールバック
	private void CellClicked(int theButton) {
		// A click on a cell that is already matched counts as a miss, and every cell of type 0–2
		// is always matched.
		if (itsMatchFlag) {
			AudioClipPlayer.PlayLose();
		} else {
			AudioClipPlayer.PlayHit();
			itsSpriteRenderer.color = itsColorSet[itsAssignmentType];
			itsMatchFlag = true;
			// Throws if no delegate was registered through SetCellHitDelegate.
			itsCellHitSignal();
		}
	}

	//! キャラセットの更新
	private static void SetCharSet() {
		for (int i = 0; i < 3; ++i) {
			itsBodySet[i] = itsBodyTable[itsCharSet[i]];
			itsOverSet[i] = itsOverTable[itsCharSet[i]];
			itsColorSet[i] = itsColorTable[itsCharSet[i]];
		}
	}

	//! キャラテーブルの設定
	public static void SetCharType(int theValue0, int theValue1, int theValue2) {
		itsCharSet[0] = theValue0;
		itsCharSet[1] = theValue1;
		itsCharSet[2] = theValue2;
		if (itsBodyTable != null) {
			SetCharSet();
			foreach (GameCellAction theInstance in itsInstances) {
				theInstance?.CharTypeChanged();
			}
		}
	}

	//! クリック時のコールバック
	public static void SetCellHitDelegate(System.Action theDelegate) {
		itsCellHitSignal = theDelegate;
	}

	#endregion

}
