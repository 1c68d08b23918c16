/*
 * Assigns dialog sprites to the help panel's page buttons, page line and close button, then
 * removes itself. It depends on DialogSpriteProvider's Awake having filled the arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPanelSetup : MonoBehaviour
{
	void Start()
	{
		Transform theHelpPanel = transform.Find( "HelpPanel" ).Find( "HelpContent" );
		Transform theHelpPageLine = theHelpPanel.Find( "PageLine" );
		Transform theHelpCloseButton = theHelpPanel.Find( "CloseButton" );
		Sprite[] theButton = DialogSpriteProvider.GetButton();

		for ( int i = 0; i < 4; i++ ) {
			// Page buttons use the sprite groups starting at 4, 8, 12 and 16, while the close
			// button uses the square group at 0.
			UiSpriteUtil.SetupButtonS( theHelpPanel.Find( "Page" + ( i + 1 ).ToString() + "Button" ), theButton, ( i + 1 ) * 4 );
		}
		theHelpPageLine.GetComponent<Image>().sprite = DialogSpriteProvider.GetLine();
		UiSpriteUtil.SetupButtonS( theHelpCloseButton, theButton, 0 );

		Destroy( this );
	}
}
