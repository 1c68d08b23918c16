/*
 * Cuts every game sprite from one texture in Awake and hands out the resulting arrays through
 * static getters. The arrays are filled in Awake because the timer, the turn display and the cells
 * read them during their Start or setup calls. The getters return the shared arrays themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSpriteProvider : MonoBehaviour {

	#region ATTRIBUTE

	private static Sprite[] itsCellBody;	//!< セル本体のテーブル
	private static Sprite[] itsCellOver;	//!< セル上のテーブル
	private static Sprite[] itsTurnOrb;		//!< ターンオーブのテーブル
	private static Sprite[] itsTimerParts;	//!< タイマーパーツのテーブル
	private static Sprite[] itsDigits;		//!< 数字のテーブル
	private static Sprite itsPoint;			//!< 小数点

	public Texture2D itsBaseTexture;	//!< テクスチャ素材

	#endregion

	#region PROCEDURE

	void Awake() {
		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		// At 80 pixels per unit, a 68-pixel cell sprite spans 0.85 units.
		float thePixelsPerUnit = 80.0f;
		SpriteMeshType theSpriteMeshType = SpriteMeshType.FullRect;

		itsCellBody = new Sprite[7];
		itsCellOver = new Sprite[7];
		itsTurnOrb = new Sprite[2];
		itsTimerParts = new Sprite[3];
		itsDigits = new Sprite[12];

		Rect theRect;
		for (int i = 0; i < 7; ++i) {
			// Cells sit on a 70-pixel stride with a one-pixel margin, so entry 3 starts at x =
			// 211. Bodies use the row at y = 71 and overlays the row at y = 1.
			theRect = new Rect(1 + i * 70, 71, 68, 68);
			itsCellBody[i] = Sprite.Create(itsBaseTexture, theRect,
				thePivot, thePixelsPerUnit, 0, theSpriteMeshType);
			theRect = new Rect(1 + i * 70, 1, 68, 68);
			itsCellOver[i] = Sprite.Create(itsBaseTexture, theRect,
				thePivot, thePixelsPerUnit, 0, theSpriteMeshType);
		}
		for (int i = 0; i < 2; ++i) {
			theRect = new Rect(1 + i * 70, 141, 68, 68);
			itsTurnOrb[i] = Sprite.Create(itsBaseTexture, theRect,
				thePivot, thePixelsPerUnit, 0, theSpriteMeshType);
		}
		itsTimerParts[0] = Sprite.Create(itsBaseTexture, new Rect(141, 159, 48, 48),
			thePivot, thePixelsPerUnit, 0, theSpriteMeshType);
		itsTimerParts[1] = Sprite.Create(itsBaseTexture, new Rect(141, 141, 80, 16),
			thePivot, thePixelsPerUnit, 0, theSpriteMeshType);
		itsTimerParts[2] = Sprite.Create(itsBaseTexture, new Rect(223, 141, 40, 16),
			thePivot, thePixelsPerUnit, 0, theSpriteMeshType);

		for (int i = 0; i < 12; ++i) {
			// Digits use a 26-pixel stride, so a thirteenth cell would start at x = 313, which is
			// where the point sprite is cut.
			theRect = new Rect(1 + i * 26, 219, 24, 36);
			itsDigits[i] = Sprite.Create(itsBaseTexture, theRect,
				thePivot, thePixelsPerUnit, 0, theSpriteMeshType);
		}
		itsPoint = Sprite.Create(itsBaseTexture, new Rect(313, 219, 6, 36),
			thePivot, thePixelsPerUnit, 0, theSpriteMeshType);
	}

	//! セルのスプライトテーブルの参照
	public static Sprite[] GetCellBody() {
		return itsCellBody;
	}

	//! セルオーバーレイのスプライトテーブルの参照
	public static Sprite[] GetCellOver() {
		return itsCellOver;
	}

	//! ターンオーブのスプライトテーブルの参照
	public static Sprite[] GetTurnOrb() {
		return itsTurnOrb;
	}

	//! タイマーパーツのスプライトテーブルの参照
	public static Sprite[] GetTimerParts() {
		return itsTimerParts;
	}

	//! 数字のスプライトテーブルの参照
	public static Sprite[] GetDigits() {
		return itsDigits;
	}

	//! 小数点のスプライト
	public static Sprite GetPoint() {
		return itsPoint;
	}

	#endregion

}
