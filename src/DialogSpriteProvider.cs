/*
 * Cuts the dialog button, toggle, slider, line and selector sprites out of one texture in Awake
 * and keeps them in static fields. Setup components elsewhere read them through the static getters
 * after this Awake has run.
 */
using UnityEngine;

public class DialogSpriteProvider : MonoBehaviour
{
	public Texture2D itsBaseTexture;

	const float itsPixelsPerUnit = 100.0f;

	static Sprite[] itsButton;
	static Sprite[] itsToggle = new Sprite[2];
	static Sprite[] itsSlider = new Sprite[3];
	static Sprite itsLine;
	static Sprite itsSelector;


	void Awake()
	{
		Vector2 thePivot = new Vector2( 0.5f, 0.5f );
		Rect theRect;
		Vector4 theBorder;

		//==== ボタン ====//
		itsButton = new Sprite[20];
		// There are twenty button sprites in five groups of four. Group 0 (indices 0 to 3) holds
		// 60x60 squares at x 450, and groups 1 to 4 hold 124x60 strips, one texture column each.
		for ( int i = 0; i < 4; i++ ) {
			theRect = new Rect( 450f, 194f - ( i * 64 ), 60f, 60f );
			itsButton[i] = Sprite.Create( itsBaseTexture, theRect, thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect );
			for ( int j = 0; j < 4; j++ ) {
				theRect = new Rect( 2f + ( j * 128 ), 450f - ( i * 64 ), 124f, 60f );
				// Column j goes to group j + 1 and row i to the slot within it. For example, j = 1
				// and i = 2 uses rect (130, 322) and lands at index 10.
				itsButton[( ( j + 1 ) * 4 ) + i] = Sprite.Create( itsBaseTexture, theRect, thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect );
			}
		}

		//==== トグルボタン ====//
		itsToggle[0] = Sprite.Create( itsBaseTexture, new Rect( 384, 96, 32, 32 ), thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect );
		itsToggle[1] = Sprite.Create( itsBaseTexture, new Rect( 424, 104, 16, 16 ), thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect );

		//==== スライダー ====//
		theBorder = new Vector4( 12, 12, 12, 12 );
		// Borders of 12 pixels on every side let the two track sprites stretch as nine-slice
		// images; the 40x40 handle has no border.
		itsSlider[0] = Sprite.Create( itsBaseTexture, new Rect( 386, 66, 28, 28 ), thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect, theBorder );
		itsSlider[1] = Sprite.Create( itsBaseTexture, new Rect( 418, 66, 28, 28 ), thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect, theBorder );
		itsSlider[2] = Sprite.Create( itsBaseTexture, new Rect( 386, 22, 40, 40 ), thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect );

		//==== ラインとセレクター ====//
		theBorder = new Vector4( 16, 0, 16, 0 );
		// The line stretches only horizontally, keeping 16 pixels at the left and right; the
		// selector keeps 16 pixels on all four sides.
		itsLine = Sprite.Create( itsBaseTexture, new Rect( 386, 194, 60, 60 ), thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect, theBorder );
		theBorder = new Vector4( 16, 16, 16, 16 );
		itsSelector = Sprite.Create( itsBaseTexture, new Rect( 386, 130, 60, 60 ), thePivot, itsPixelsPerUnit, 0, SpriteMeshType.FullRect, theBorder );
	}


	public static Sprite[] GetButton()
	{
		//== ボタン用スプライト配列取得 ==//
		return itsButton;
	}


	public static Sprite[] GetToggle()
	{
		//== トグルボタン用スプライト配列取得 ==//
		return itsToggle;
	}


	public static Sprite[] GetSlider()
	{
		//== スライダー用スプライト配列取得 ==//
		return itsSlider;
	}


	public static Sprite GetLine()
	{
		//== ライン用スプライト取得 ==//
		return itsLine;
	}


	public static Sprite GetSelector()
	{
		//== セレクター用スプライト取得 ==//
		return itsSelector;
	}
}
