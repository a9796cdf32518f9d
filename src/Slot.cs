/*
 * Represents one card slot in the inventory grid. It starts with its button disabled and shows the
 * empty image. ShowInformation reveals the item: it colors the rarity icon, loads the icon sprite
 * from Resources under icons/ plus the id, and adds one to its panel's owned count. LoadPopupPanel
 * opens the detail popup, plays the particle system tagged IcP and deactivates the object tagged
 * offGUI.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Button))]
public class Slot : MonoBehaviour {

	public Item 	m_slotItem;
	public Image	m_slotImage;
	public Sprite 	m_emptyImage;
	public PopupPanel m_popUpPanel;
	public Panel 	m_panel;
	public GameObject backgroundThings;
	public GameObject IParticles;
	public Image	m_rarityIcon;

	private ParticleSystem iconParticleSystem;

	Button m_button;

	public Color m_rare 		= Color.yellow;
	public Color m_uncommon 	= Color.blue;
	public Color m_common 		= Color.grey;

	Color m_currentColor		= Color.grey;

	void Start()
	{
		m_button = GetComponent<Button>();
		m_button.enabled = false;
		if(m_emptyImage)
		{
			m_slotImage.sprite = m_emptyImage;
		}
		if(m_rarityIcon)
		{
			m_rarityIcon.gameObject.SetActive(false);
		}
	}

	public void UpdateSlot(Item item) 
	{
		m_slotItem = item;
	}
	
	public void ShowInformation()
	{	
		// The thresholds match PopupPanel: below 0.05 is rare and below 0.25 is uncommon.
		if(m_slotItem.probability < 0.05f) 		{m_currentColor = m_rare;}
		else if(m_slotItem.probability < 0.25f) {m_currentColor = m_uncommon;}
		else 									{m_currentColor = m_common;}

		if(m_rarityIcon){m_rarityIcon.color = m_currentColor;}		

		m_slotImage.color = Color.white;
		// m_button is set in Start, so ShowInformation must run after Start.
		m_button.enabled = true;
		if(m_rarityIcon)
		{
			m_rarityIcon.gameObject.SetActive(true);
		}
		LoadImage();

		if(m_panel)
		{
			// Each call adds one to the panel count, so revealing the same slot twice counts it
			// twice.
			m_panel.UpdatePlayerAmount(1);
		}
	}

	public void LoadImage()
	{
		m_slotImage.sprite = Resources.Load<Sprite>("icons/" + m_slotItem.id);
	}

	public void LoadPopupPanel()
	{
		if(m_popUpPanel)
		{
			m_popUpPanel.LoadPanel(m_slotItem);
			IParticles = GameObject.FindGameObjectWithTag("IcP");
			iconParticleSystem = IParticles.GetComponent<ParticleSystem>();
			iconParticleSystem.Play();	
			backgroundThings = GameObject.FindGameObjectWithTag ("offGUI");
			backgroundThings.SetActive(false);
		}
	}
}
