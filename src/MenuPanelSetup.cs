/*
 * Fills the menu panel's version text from a text asset and gives the title and four buttons their
 * sprites from MenuSpriteProvider, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanelSetup : MonoBehaviour
{
	public TextAsset itsVersionText;


	void Start()
	{
		Transform theMenuPanel = transform.Find( "MenuPanel" );
		Sprite[] theButton = MenuSpriteProvider.GetButton();

		theMenuPanel.Find( "VersionField" ).GetComponent<Text>().text = itsVersionText.text;
		theMenuPanel.Find( "TitleImage" ).GetComponent<Image>().sprite = MenuSpriteProvider.GetTitle();
		// Button sprites 0 to 3 go to Start, Setting, Help and Quit, in that order.
		theMenuPanel.Find( "StartButton" ).GetComponent<Image>().sprite = theButton[0];
		theMenuPanel.Find( "SettingButton" ).GetComponent<Image>().sprite = theButton[1];
		theMenuPanel.Find( "HelpButton" ).GetComponent<Image>().sprite = theButton[2];
		theMenuPanel.Find( "QuitButton" ).GetComponent<Image>().sprite = theButton[3];

		Destroy( this );
	}
}
