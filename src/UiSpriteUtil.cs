using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts sprites on UI controls by Unity's own child names for them.
/// </summary>
public static class UiSpriteUtil
{
	public static void SetupButtonS( Transform theButton, Sprite[] theSprite, int theBase )
	{
		//== 通常表示はイメージ、それ以外はスプライトステートにセット ==//
		// The four sprites from theBase are normal, highlighted, pressed and disabled, the four
		// rows DialogSpriteProvider cuts each button in.
		theButton.GetComponent<Image>().sprite = theSprite[theBase];
		SpriteState theState = new SpriteState();
		theState.highlightedSprite = theSprite[theBase + 1];
		theState.pressedSprite = theSprite[theBase + 2];
		theState.disabledSprite = theSprite[theBase + 3];
		theButton.GetComponent<Button>().spriteState = theState;
	}


	public static void SetupToggleT( Transform theToggle, Sprite[] theSprite )
	{
		//== 背景とチェックマーク ==//
		theToggle.Find( "Background" ).GetComponent<Image>().sprite = theSprite[0];
		theToggle.Find( "Background/Checkmark" ).GetComponent<Image>().sprite = theSprite[1];
	}


	public static void SetupSliderT( Transform theSlider, Sprite[] theSprite )
	{
		//== 背景、フィル、ハンドル ==//
		theSlider.Find( "Background" ).GetComponent<Image>().sprite = theSprite[0];
		theSlider.Find( "Fill Area/Fill" ).GetComponent<Image>().sprite = theSprite[1];
		theSlider.Find( "Handle Slide Area/Handle" ).GetComponent<Image>().sprite = theSprite[2];
	}
}
