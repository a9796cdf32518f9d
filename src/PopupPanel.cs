/*
 * Shows one item's detail popup. LoadPanel fills the title, genus and description, loads the large
 * image from Resources under the item id, then shows the panel. ShowPanel switches visibility
 * through the attached CanvasGroup's alpha and raycast blocking. While the popup shows, the
 * control menu is hidden and the collection view is dimmed to 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupPanel : MonoBehaviour {

	public Text m_title;
	public Text m_genus;
	public Text m_desciption;
	public Image m_panelImage;
	public Image m_rarityIcon;
	public ParticleSystem RarityIconParticls;

	public Item m_item;
	public GameObject m_controlMenu;
	public CanvasGroup m_myCollection;

	public Color m_rare 		= Color.yellow;
	public Color m_uncommon 	= Color.blue;
	public Color m_common 		= Color.grey;

	Color m_currentColor		= Color.grey;
	CanvasGroup canvasGrp;

	void Start()
	{
		canvasGrp = GetComponent<CanvasGroup>();
		ShowPanel(false);
	}

	public void LoadPanel(Item item)
	{
		m_item = item;

		m_title.text 		= m_item.name;
		m_genus.text 		= "(" + m_item.genus_name + ")";
		m_desciption.text 	= m_item.description;
		m_panelImage.sprite = Resources.Load<Sprite>("large/" + item.id);

		ShowPanel(true);
	}

	public void ShowPanel(bool isShowing)
	{	
		if(!canvasGrp)
		{
			Debug.LogError("No Canvas group on " + name);
			return;
		}
		// Probability below 0.05 is rare, below 0.25 is uncommon, and anything else is common: 0.1
		// is uncommon. This branch reads m_item even when hiding, so Start's ShowPanel(false)
		// needs an item already assigned.
		if(m_item.probability < 0.05f) {m_currentColor = m_rare; RarityIconParticls.startColor = m_currentColor;}
		else if(m_item.probability < 0.25f) {m_currentColor = m_uncommon; RarityIconParticls.startColor = m_currentColor;}
		else {m_currentColor = m_common; RarityIconParticls.startColor = m_currentColor;}	

		if(m_rarityIcon){m_rarityIcon.color = m_currentColor;}	

		// Raycasts are blocked only while the popup is visible, so clicks pass through when it is
		// hidden.
		canvasGrp.blocksRaycasts = isShowing;

		if(isShowing)
		{			
			canvasGrp.alpha = 1;

			if(m_controlMenu)
			{
				m_controlMenu.SetActive(false);
			}

			if(m_myCollection)
			{
				m_myCollection.alpha = 0.25f;
			}
		}
		else
		{
			canvasGrp.alpha = 0;

			if(m_controlMenu)
			{
				m_controlMenu.SetActive(true);
			}

			if(m_myCollection)
			{
				m_myCollection.alpha = 1;
			}
		}
	}
}
