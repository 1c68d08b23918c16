using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a value in tenths on the digit Images among its children, the "Dot" child standing
/// before the last digit: 1000 shows as 100.0 and 85 as 8.5.
/// </summary>
public class NumberDisplay : MonoBehaviour {

	#region ATTRIBUTE

	/// <summary>
	/// Serialized, so that Instantiate'd copies keep the template's digit sprites.
	/// </summary>
	[SerializeField]
	private Sprite[] itsDigitSprites;	//!< 数字のスプライトテーブル

	private Image[] itsDigitImages;		//!< 桁のイメージ（上の桁から）

	#endregion

	#region PROCEDURE

	//! 数字のスプライトの設定
	public void SetDigitSprites(Sprite[] theSprites) {
		itsDigitSprites = theSprites;
	}

	//! 値の表示
	public void SetValue(int theValue) {
		// Found on first use, not in Awake: SetValue comes before the object is first active, and
		// each copy finds its own Images.
		if (itsDigitImages == null) {
			var theImages = new System.Collections.Generic.List<Image>();
			for (int i = 0; i < transform.childCount; ++i) {
				Transform theChild = transform.GetChild(i);
				if (theChild.name != "Dot") {
					theImages.Add(theChild.GetComponent<Image>());
				}
			}
			itsDigitImages = theImages.ToArray();
		}
		int theRest = theValue;
		for (int i = itsDigitImages.Length - 1; 0 <= i; --i) {
			// Leading zeros are hidden, but the digit before the dot always shows.
			itsDigitImages[i].enabled = (0 < theRest || itsDigitImages.Length - 2 <= i);
			itsDigitImages[i].sprite = itsDigitSprites[theRest % 10];
			theRest /= 10;
		}
	}

	#endregion

}
