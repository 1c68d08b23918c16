/*
 * Shows one orb per turn. Start clones the TurnOrb1 child into seven orbs one unit apart downward.
 * GameStart shows them all with the first orb sprite, TurnStart switches the given turn's orb to
 * the second sprite, and GameEnd hides them.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnDisplayController : MonoBehaviour {

	#region ATTRIBUTE

	private Sprite[] itsOrbSprite;
	private SpriteRenderer[] itsRenderer = new SpriteRenderer[7];

	#endregion

	#region PROCEDURE

	// Use this for initialization
	void Start() {
		Transform theTransform = transform;
		GameObject theOrb = theTransform.Find("TurnOrb1").gameObject;
		itsOrbSprite = GameSpriteProvider.GetTurnOrb();
		itsRenderer[0] = theOrb.GetComponent<SpriteRenderer>();
		for (int i = 1; i < 7; ++i) {
			GameObject theTarget = Object.Instantiate(theOrb);
			theTarget.name = "TurnOrb" + (i + 1);
			Transform theTargetTransform = theTarget.transform;
			theTargetTransform.parent = theTransform;
			// Clone i is placed i units below the parent's origin, whatever position TurnOrb1 has.
			theTargetTransform.localPosition = new Vector3(0.0f, -i, 0.0f);
			itsRenderer[i] = theTarget.GetComponent<SpriteRenderer>();
		}
	}

	public void GameStart() {
		foreach (SpriteRenderer theOrb in itsRenderer) {
			theOrb.sprite = itsOrbSprite[0];
			theOrb.enabled = true;
		}
	}

	public void GameEnd() {
		foreach (SpriteRenderer theOrb in itsRenderer) {
			theOrb.enabled = false;
		}
	}

	public void TurnStart(int theTurn) {
		// theTurn must be 0–6, matching the seven renderers.
		itsRenderer[theTurn].sprite = itsOrbSprite[1];
	}

	#endregion

}
