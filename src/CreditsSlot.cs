/*
 * Holds the title and body Text fields of one credits entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsSlot : MonoBehaviour 
{
	public Text m_title;
	public Text m_body;
}
