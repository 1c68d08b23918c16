/*
 * Keeps the per-turn countdown and the game score, shown both as sliding markers and as digit
 * panels. Start fetches sprites, parks the three markers at x = 3 and builds seven short-time
 * panels from one template. Each TurnStart runs TurnSequence, which counts a 50-second turn down
 * as a score from 1000 to 0 and tracks the lowest score seen in itsLongScore. TimerStop, or
 * running out of time, then starts ReturnSequence, which slides the short marker back and clears
 * the busy flag that GameFieldController waits on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTimerController : MonoBehaviour {

	#region ATTRIBUTE

	public Transform itsTimerPanel;

	private int[] itsShortScore = new int[7];
	private GameObject[] itsShortTimerObject = new GameObject[7];
	private NumberDisplay[] itsShortNumber = new NumberDisplay[7];

	private Transform itsShortDisp;
	private Transform itsLongDisp;
	private Transform itsLimitDisp;

	private Vector3 itsShortPosition;
	private Vector3 itsLongPosition;
	private Vector3 itsLimitPosition;

	private float itsLongPosOffset;
	private int itsLongScore;

	private int itsTurn;
	private float itsStartTime;

	private GameObject itsLongTimerObject;
	private GameObject itsResultObject;
	private NumberDisplay itsLongNumber;
	private Text itsResultText;

	private bool itsTimerFlag;
	private bool itsBusyFlag;
	
	private System.Action itsTimeOutSignal;

	#endregion

	#region PROCEDURE

	// Use this for initialization
	void Start() {
		Transform theTransform = transform;
		Sprite[] theTimerParts = GameSpriteProvider.GetTimerParts();
		itsShortDisp = theTransform.Find("ShortTime");
		itsShortDisp.GetComponent<SpriteRenderer>().sprite = theTimerParts[0];
		itsLongDisp = theTransform.Find("LongTime");
		itsLongDisp.GetComponent<SpriteRenderer>().sprite = theTimerParts[1];
		itsLimitDisp = theTransform.Find("LimitTime");
		itsLimitDisp.GetComponent<SpriteRenderer>().sprite = theTimerParts[2];

		itsShortPosition = itsShortDisp.localPosition;
		itsShortPosition.x = 3;
		itsShortDisp.localPosition = itsShortPosition;

		itsLongPosition = itsLongDisp.localPosition;
		itsLongPosition.x = 3;
		itsLongDisp.localPosition = itsLongPosition;

		itsLimitPosition = itsLimitDisp.localPosition;
		itsLimitPosition.x = 3;
		itsLimitDisp.localPosition = itsLimitPosition;

		// The gap between the long and short markers is kept so that the long marker can later be
		// placed relative to the short one.
		itsLongPosOffset = itsLongPosition.y - itsShortPosition.y;

		Sprite[] theDigits = GameSpriteProvider.GetDigits();
		Sprite thePoint = GameSpriteProvider.GetPoint();

		Transform theTemplate;
		theTemplate = itsTimerPanel.Find("LongTimer");
		itsLongTimerObject = theTemplate.gameObject;
		itsLongNumber = theTemplate.GetComponent<NumberDisplay>();
		itsLongNumber.SetDigitSprites(theDigits);
		theTemplate.Find("Dot").GetComponent<Image>().sprite = thePoint;

		theTemplate = itsTimerPanel.Find("ShortTimer1");
		itsShortTimerObject[0] = theTemplate.gameObject;
		itsShortNumber[0] = theTemplate.GetComponent<NumberDisplay>();
		itsShortNumber[0].SetDigitSprites(theDigits);
		theTemplate.Find("Dot").GetComponent<Image>().sprite = thePoint;

		for (int i = 1; i < 7; ++i) {
			itsShortTimerObject[i] = Object.Instantiate(itsShortTimerObject[0], itsTimerPanel);
			itsShortTimerObject[i].name = "ShortTimer" + (i + 1);
			theTemplate = itsShortTimerObject[i].transform;
			// Copy i sits i units below the template, so panel 7 is 6 units down.
			theTemplate.Translate(0.0f, -1.0f * i, 0.0f);
			itsShortNumber[i] = theTemplate.GetComponent<NumberDisplay>();
		}

		theTemplate = itsTimerPanel.Find("ResultText");
		itsResultObject = theTemplate.gameObject;
		itsResultText = theTemplate.GetComponent<Text>();
	}

	//! ゲームスタート
	public void GameStart() {
		for (int i = 0; i < 7; ++i) {
			// Every turn's score starts at 1000, so turns never reached keep that value, and
			// GameEnd leaves them out.
			itsShortScore[i] = 1000;
		}
		itsLongScore = 1000;
		itsShortPosition.x = 0;
		itsShortPosition.y = 7.5f;
		itsShortDisp.localPosition = itsShortPosition;
		itsLongPosition.x = 0;
		itsLongPosition.y = 7.5f + itsLongPosOffset;
		itsLongDisp.localPosition = itsLongPosition;
		itsLimitPosition.x = 0;
		itsLimitDisp.localPosition = itsLimitPosition;
		itsLongNumber.SetValue(itsLongScore);
		itsLongTimerObject.SetActive(true);
		itsResultObject.SetActive(false);
	}

	public void GameEnd() {
		itsShortPosition.x = 3;
		itsShortDisp.localPosition = itsShortPosition;
		itsLongPosition.x = 3;
		itsLongDisp.localPosition = itsLongPosition;
		itsLimitPosition.x = 3;
		itsLimitDisp.localPosition = itsLimitPosition;
		foreach (var theDisp in itsShortTimerObject) {
			theDisp.SetActive(false);
		}
		itsLongTimerObject.SetActive(false);

		// Scores are held in tenths, so 754 prints as 75.4.
		string theResult = "直前の成績（" + (itsShortScore[0] * 0.1f).ToString("N1");
		int theTotalScore = itsShortScore[0];
		for (int i = 1; i < 7; ++i) {
			if (i <= itsTurn) {
				theResult += " " + (itsShortScore[i] * 0.1f).ToString("N1");
				theTotalScore += itsShortScore[i];
			} else {
				theResult += " -";
			}
		}
		// The total is multiplied by the lowest score and divided by 70000. Seven full turns of
		// 1000 with a lowest of 1000 give 100.0; seven turns of 500 with a lowest of 400 give 3500
		// * 400 / 70000 = 20.0.
		theResult += "）" + (theTotalScore * itsLongScore / 70000.0f).ToString("N1") + "点";
		itsResultText.text = theResult;
	}

	public void ShowResult() {
		itsResultObject.SetActive(true);
	}

	public void GameQuit() {
		itsResultObject.SetActive(false);
	}

	public void TurnStart(int theTurn) {
		itsTurn = theTurn;
		itsStartTime = Time.time;
		itsBusyFlag = true;
		itsTimerFlag = true;
		itsShortPosition.y = 7.5f;
		itsShortDisp.localPosition = itsShortPosition;
		itsShortNumber[itsTurn].SetValue(1000);
		itsShortTimerObject[itsTurn].SetActive(true);
		StartCoroutine("TurnSequence");
	}

	private IEnumerator TurnSequence() {
		while (0 < itsShortScore[itsTurn]) {
			yield return null;
			// theTime runs from 100 down to 0 over the 50 seconds. After 12.34 seconds it is
			// 75.32, which gives a score of 754 and a marker height of 5.649.
			float theTime = (itsStartTime + 50.0f - Time.time) * 2.0f;
			// Rounding up keeps the score above zero until time has truly run out, so the loop
			// ends only when it reaches 0; a long frame past the limit still reads 0, not below.
			itsShortScore[itsTurn] = Mathf.Max(0, Mathf.CeilToInt(theTime * 10.0f));
			itsShortPosition.y = theTime * 0.075f;
			itsShortDisp.localPosition = itsShortPosition;
			itsShortNumber[itsTurn].SetValue(itsShortScore[itsTurn]);
			// itsLongScore only ever falls, so it tracks the lowest score reached across all turns
			// of the game.
			if (itsShortScore[itsTurn] < itsLongScore) {
				itsLongScore = itsShortScore[itsTurn];
				itsLongPosition.y = itsShortPosition.y + itsLongPosOffset;
				itsLongDisp.localPosition = itsLongPosition;
				itsLongNumber.SetValue(itsLongScore);
			}
		}
		AudioClipPlayer.PlayOut();
		itsTimerFlag = false;
		StartCoroutine("ReturnSequence");
		// The timeout signal fires after itsTimerFlag is cleared, so a later TimerStop does
		// nothing.
		itsTimeOutSignal();
	}

	/*!
	 * 回答した時に停止する
	 */
	public void TimerStop() {
		// This flag stops a hit after a timeout, or a second hit, from starting another
		// ReturnSequence.
		if (itsTimerFlag) {
			itsTimerFlag = false;
			StopCoroutine("TurnSequence");
			StartCoroutine("ReturnSequence");
		}
	}

	private IEnumerator ReturnSequence() {
		float thePosition = itsShortPosition.y;
		yield return new WaitForSeconds(0.2f);
		while(true) {
			// The marker rises 10 units per second from where it stopped and is clamped to 7.5 on
			// the last step, so from 0 the return takes 0.75 seconds after the 0.2-second pause.
			thePosition += 10.0f * Time.deltaTime;
			if (thePosition < 7.5f) {
				itsShortPosition.y = thePosition;
				itsShortDisp.localPosition = itsShortPosition;
				yield return null;
			} else {
				itsShortPosition.y = 7.5f;
				itsShortDisp.localPosition = itsShortPosition;
				break;
			}
		}
		// This is the only place the flag is cleared, so RefBusy stays true until the marker is
		// back at 7.5.
		itsBusyFlag = false;
	}

	//! 主要機能が動作中
	public bool RefBusy() {
		return itsBusyFlag;
	}

	//! タイムアウトコールバックの登録
	public void SetTimeOutDelegate(System.Action theDelegate) {
		itsTimeOutSignal = theDelegate;
	}

	#endregion

}
