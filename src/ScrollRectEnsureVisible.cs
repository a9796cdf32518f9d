using UnityEngine;

/// <summary>
/// Sits on a scroll view's viewport and scrolls its content to bring an item into view.
/// </summary>
public class ScrollRectEnsureVisible : MonoBehaviour
{
	public RectTransform m_content;

	/// <summary>
	/// Moves the content so that the item stands at the centre of this viewport.
	/// </summary>
	public void CenterOnItem(RectTransform item)
	{
		Vector3 offset = transform.position - item.position;
		offset.z = 0;
		m_content.position += offset;
	}
}
