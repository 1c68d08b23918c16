/*
 * Gives the long timer and the first short timer the shared digit sprites, and gives each timer's
 * Dot child the point sprite, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerPanelSetup : MonoBehaviour
{
	void Start()
	{
		Transform theTimerPanel = transform.Find( "TimerPanel" );
		Sprite[] theDigits = GameSpriteProvider.GetDigits();
		Sprite thePoint = GameSpriteProvider.GetPoint();

		Transform theLongTimer = theTimerPanel.Find( "LongTimer" );
		theLongTimer.GetComponent<NumberDisplay>().SetDigitSprites( theDigits );
		theLongTimer.Find( "Dot" ).GetComponent<Image>().sprite = thePoint;

		Transform theShortTimer1 = theTimerPanel.Find( "ShortTimer1" );
		theShortTimer1.GetComponent<NumberDisplay>().SetDigitSprites( theDigits );
		theShortTimer1.Find( "Dot" ).GetComponent<Image>().sprite = thePoint;

		Destroy( this );
	}
}
