/*
 * Gives the settings panel its sprites once, then removes itself. The seven colour cells get body,
 * overlay and selector sprites, and the toggles, the volume slider and the close button get dialog
 * sprites. It relies on the sprite providers having built their arrays first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanelSetup : MonoBehaviour
{
	void Start()
	{
		Transform theSettingPanel = transform.Find( "SettingPanel" ).Find( "SettingContent" );
		Transform theColorSetGroup = theSettingPanel.Find( "ColorSetGroup" );
		Transform theCloseButton = theSettingPanel.Find( "CloseButton" );
		Transform theAudioVolumeGroup = theSettingPanel.Find( "AudioVolumeGroup" );
		// Passing true also collects toggles on inactive objects, so hidden ones are set up too.
		Toggle[] theScreenSizeToggle = theSettingPanel.GetComponentsInChildren<Toggle>( true );
		Sprite[] theCellBody = GameSpriteProvider.GetCellBody();
		Sprite[] theCellOver = GameSpriteProvider.GetCellOver();
		Sprite theSelector = DialogSpriteProvider.GetSelector();
		Sprite[] theButton = DialogSpriteProvider.GetButton();
		Sprite[] theToggle = DialogSpriteProvider.GetToggle();
		Sprite[] theSlider = DialogSpriteProvider.GetSlider();

		//== 色選択コントロールのセットアップ ==//
		for ( int i = 0; i < 7; i++ ) {
			// Cells are found by the names Cell0 to Cell6, and each gets the body and overlay
			// sprites with its own index.
			Transform theColorSet = theColorSetGroup.Find( "Cell" + i.ToString() );
			theColorSet.GetComponent<Image>().sprite = theCellBody[i];
			theColorSet.Find( "Overlay" ).GetComponent<Image>().sprite = theCellOver[i];
			theColorSet.Find( "Selector" ).GetComponent<Image>().sprite = theSelector;
		}

		//== ボタンコントロールのセットアップ ==//
		foreach ( Toggle i in theScreenSizeToggle ) {
			UiSpriteUtil.SetupToggleT( i.transform, theToggle );
		}
		UiSpriteUtil.SetupSliderT( theAudioVolumeGroup.Find( "AudioVolumeSlider" ), theSlider );
		UiSpriteUtil.SetupButtonS( theCloseButton, theButton, 0 );

		Destroy( this );
	}
}
