/*
 * Plays the canvas Animator forward or in reverse to show or hide the inventory, and logs an error
 * if no Animator is assigned.
 */
using UnityEngine;

public class UIBehaviors : MonoBehaviour {

	public Animator m_canvasUI;

	public void ShowInventory(bool isShowingInventory) {
		if(!m_canvasUI) {
			Debug.LogError("No Canvas UI");
			return;
		}

		if(isShowingInventory) {
			m_canvasUI.SetTrigger("PlayForward");
		} else {
			m_canvasUI.SetTrigger("PlayReverse");
		}
	}
}
