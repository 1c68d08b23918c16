/*
 * Cuts the title and four menu button sprites from one texture in Awake and stores them in static
 * fields that the static getters return.
 */
using UnityEngine;

public class MenuSpriteProvider : MonoBehaviour
{
	public Texture2D itsBaseTexture;

	static Sprite itsTitle;
	static Sprite[] itsButton;


	private void Awake()
	{
		Vector2 thePivot = new Vector2( 0.5f, 0.5f );
		float thePixelsPerUnit = 100.0f;
		SpriteMeshType theMesh = SpriteMeshType.FullRect;

		itsButton = new Sprite[4];
		// The rectangles stack without gaps from y = 84 up to 512, since each y plus height equals
		// the next y above; for example, 276 + 96 = 372, where the title begins.
		itsTitle = Sprite.Create( itsBaseTexture, new Rect(   0, 372, 376, 140 ), thePivot, thePixelsPerUnit, 0, theMesh );
		itsButton[0] = Sprite.Create( itsBaseTexture, new Rect(   0, 276, 384, 96 ), thePivot, thePixelsPerUnit, 0, theMesh );
		itsButton[1] = Sprite.Create( itsBaseTexture, new Rect(   0, 212, 256, 64 ), thePivot, thePixelsPerUnit, 0, theMesh );
		itsButton[2] = Sprite.Create( itsBaseTexture, new Rect(   0, 148, 224, 64 ), thePivot, thePixelsPerUnit, 0, theMesh );
		itsButton[3] = Sprite.Create( itsBaseTexture, new Rect(   0,  84, 192, 64 ), thePivot, thePixelsPerUnit, 0, theMesh );
	}


	public static Sprite GetTitle()
	{
		return itsTitle;
	}


	public static Sprite[] GetButton()
	{
		return itsButton;
	}
}
