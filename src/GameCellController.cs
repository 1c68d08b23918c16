/*
 * Wraps one cell's transform. SetUp records the cell's current local position as its home and
 * passes the index on to GameCellAction. PlaceCell moves the cell for a turn, and ReplaceCell
 * sends it home.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCellController : MonoBehaviour {

	#region ATTRIBUTE

	private Transform itsTransform;		//!< トランスフォーム

	private GameCellAction itsCellAction;	//!< セルアクション

	private int itsCellIndex;			//!< セルインデックス

	private Vector3 itsBasePosition;	//!< 配置位置

	#endregion

	#region PROCEDURE

	//! セットアップ
	public void SetUp(int theIndex) {
		itsCellIndex = theIndex;
		itsTransform = transform;
		// Whatever position the cell has when SetUp runs becomes its home, so callers must place
		// it first.
		itsBasePosition = itsTransform.localPosition;
		itsCellAction = GetComponent<GameCellAction>();
		itsCellAction.SetUp(itsCellIndex);
	}

	//! 配置
	public void PlaceCell(Vector3 thePosition) {
		itsTransform.localPosition = thePosition;
	}

	//! 後片付け
	public void ReplaceCell() {
		itsTransform.localPosition = itsBasePosition;
	}

	//! セルアクションの参照
	public GameCellAction RefCellAction() {
		return itsCellAction;
	}

	#endregion

}
