/*
 * Builds a collectible card inventory from a JSON text asset. Start deserializes the items,
 * creates one panel per item type holding one slot per item, and fills the credits list. Ownership
 * lives in two id lists, the undrawn card deck and the player deck. Awake loads both from
 * PlayerPrefs, and each draw writes them back as JSON. GetARandomSplice moves one card to the
 * player by a random pick weighted by item probability. ShowPlayerCards reveals saved cards after
 * a delay, once the slots exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class ItemDatabase : MonoBehaviour {

	public CanvasGroup m_inventoryUI;
	public bool m_addBlurEffect = false;

	public ScrollRectEnsureVisible m_scrollRect;
	public GameObject m_panelContentContainer;
	public GameObject m_panelPrefabToHoldSlots;
	public GameObject m_slotPrefab;
	public Image m_splicePicker;
	public Text m_spliceTitle;
	public Text m_spliceDescription;
	public Text m_spliceQuantity;
	public ScoreTally m_scores;
	public GameObject m_popupPanel;
	
	public TextAsset m_jsonText;
	public Text m_percentageFound;

	public GameObject m_creditSlot = null;
	public GameObject m_creditsContentContainer = null;
	private List<Item> m_itemList = new List<Item>();

	private Item[] m_items;

	/// <summary>
	/// Maps each item id to its slot's transform for lookup when a card is drawn or revealed. Add
	/// throws if the JSON repeats an id.
	/// </summary>
	private Dictionary<int,Transform> m_itemDictionary = new Dictionary<int, Transform>();
	/// <summary>
	/// Holds the ids still to be drawn. It is seeded with every item id when no saved deck exists.
	/// </summary>
	private List<int> m_cardDeck = new List<int>();
	private List<int> m_playerDeck = new List<int>();
	
	private int m_totalCards;
	private int m_playerCards = 0;

	/// <summary>
	/// True when a saved deck was loaded, so Start does not reseed it.
	/// </summary>
	private bool hasDeckOfCards = false;
	bool isFirstTimeShown = true;

	void Awake()
	{
		//For getting player Deck
		if(PlayerPrefs.HasKey("PlayerDeck"))
		{
			string json = PlayerPrefs.GetString("PlayerDeck");
			m_playerDeck = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(json);
		}
		//for getting card deck
		if(PlayerPrefs.HasKey("CardDeck"))
		{
			hasDeckOfCards = true;
			string json = PlayerPrefs.GetString("CardDeck");
			m_cardDeck = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(json);
		}	
	}

	void Start()
	{
		if(m_inventoryUI)
		{
			m_inventoryUI.alpha = 0;
		}

		string json = m_jsonText.text;

		try
		{
			m_itemList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Item>>(json);
			m_items = m_itemList.ToArray();
			
			foreach(Item itm in m_items)
			{
				//for initializing the card deck
				if(!hasDeckOfCards)
				{
					// Only a fresh start puts every id into the deck. A saved deck keeps its drawn
					// cards removed.
					m_cardDeck.Add(itm.id);
				}
			}
			m_totalCards = m_items.Length;
		}
		catch
		{
			Debug.Log("Failed");
		}

		if(m_creditSlot && m_creditsContentContainer)
		{
			PopulateCreditScreen();
		}
		
		//for initializing the card deck
		if(!hasDeckOfCards)
		{
			// Saving the seeded deck makes the next Awake load it instead of reseeding.
			string cardDeckJson = Newtonsoft.Json.JsonConvert.SerializeObject(m_cardDeck);
			PlayerPrefs.SetString("CardDeck", cardDeckJson);
		}

		//This makes Slots
		SetUpPanelsByType();
		ShowTheCards(1.0f);

		if(m_spliceQuantity && m_scores)
		{
			// Integer division gives the number of whole cards the wallet can buy: a wallet of 250
			// at 100 per card shows 2.
			m_spliceQuantity.text = (m_scores.m_walletAmount / m_scores.m_costPerCard).ToString();
		}
	}

	List<Item> ItemsPerType(Item.ItemType type)
	{
		List<Item> itmsList = new List<Item>(0);
		for(int i = 0; i < m_items.Length;i ++)
		{
			if(m_items[i].type == type)
			{
				itmsList.Add(m_items[i]);
			}
		}
		return itmsList;
	}
	
	void SetUpPanelsByType()
	{
		PopupPanel pup = m_popupPanel.GetComponent<PopupPanel>();

		// Each index from 0 to n-1 is cast back to the enum, so the ItemType values must run
		// consecutively from zero.
		int enumSize = System.Enum.GetValues(typeof(Item.ItemType)).Length;
		for(int type = 0; type < enumSize; type++)
		{
			Transform tmpPanel = Instantiate(m_panelPrefabToHoldSlots.transform);
			tmpPanel.SetParent(m_panelContentContainer.transform, false);
			Panel p = tmpPanel.GetComponent<Panel>();

			Item.ItemType iType = (Item.ItemType)type;

			if(p)
			{
				p.name = iType.ToString();
				p.m_label.text = iType.ToString();
				List<Item> lstOfItemsPerType = ItemsPerType(iType);

				p.UpdateTotalAmount(lstOfItemsPerType.Count);
				p.m_database = this;

				for(int j = 0; j < lstOfItemsPerType.Count; j++)
				{
					Transform tmp = Instantiate(m_slotPrefab.transform);

					m_itemDictionary.Add(lstOfItemsPerType[j].id, tmp);
					tmp.SetParent(p.m_grid.transform, false);
					tmp.name = lstOfItemsPerType[j].name;

					Slot s = tmp.GetComponent<Slot>();
					s.m_slotItem = lstOfItemsPerType[j];

					if(pup)
					{
						s.m_popUpPanel = pup;
					}
					s.m_panel = p;
					// Slot.Start runs after this and shows the empty image if one is set, so
					// unowned cards stay blank until ShowInformation loads the icon again.
					s.LoadImage();
				}
			}
		}
	}

	public void UpdateMyCollectionStats()
	{
		// The cast to float keeps the fraction: 3 owned of 12 gives 25 and shows 25%. Each slot
		// reveal reaches here through Panel.UpdatePlayerAmount.
		float percentage = (float)m_playerCards/m_totalCards * 100;

		if(m_percentageFound)
		{
			m_percentageFound.text = Mathf.RoundToInt(percentage) + "%";
		}
	}

	public void GetARandomSplice()
	{
		bool doneWSlot = false;

		int[] currentDeckCards = m_cardDeck.ToArray();
		RectTransform slotTransform = new RectTransform();

		//For resetting the deck when completed
		if(m_playerCards >= m_items.Length)
		{
			Debug.Log("no more cards left");
			doneWSlot = true;
			return;
		}
		else if(currentDeckCards.Length <= 1)
		{
			doneWSlot = true;
			m_cardDeck.Remove(currentDeckCards[0]);
			m_playerDeck.Add(currentDeckCards[0]);

			m_playerCards ++;
			Slot s = m_itemDictionary[currentDeckCards[0]].GetComponent<Slot>();
			s.ShowInformation();
			s.LoadPopupPanel();
			slotTransform = m_itemDictionary[currentDeckCards[0]].GetComponent<RectTransform>();
		}

		m_scores.UpdateScoreTallies();

		// The loop picks a random remaining id and keeps it only if a uniform roll is at most its
		// probability, so an item at 0.2 is accepted about one pick in five. The id also indexes
		// m_items, so ids must equal array positions.
		while (!doneWSlot)
		{
			int srcItem = Random.Range(0, currentDeckCards.Length);
			int item 	= currentDeckCards[srcItem];
			float srcProb 	= Random.Range(0.0f, 1.0f);
		
			if(m_items[item].probability >= srcProb)
			{
				doneWSlot = true;
				
				m_cardDeck.Remove(item);
				m_playerDeck.Add(item);
				m_playerCards ++;
				Slot s = m_itemDictionary[m_items[item].id].GetComponent<Slot>();
				s.ShowInformation();
				
				slotTransform = m_itemDictionary[m_items[item].id].GetComponent<RectTransform>();

				//This is the spinner!!!
				m_spliceQuantity.text = (m_scores.m_walletAmount / m_scores.m_costPerCard).ToString();
				m_splicePicker.sprite = s.m_slotImage.sprite;
				m_spliceTitle.text = s.m_slotItem.name;
				m_spliceDescription.text = s.m_slotItem.description;
			}
		}

		UpdateMyCollectionStats();
		if(m_scrollRect)
		{
			m_scrollRect.CenterOnItem(slotTransform);
		}

		// Both decks are saved after every draw, so progress survives a restart.
		string json = Newtonsoft.Json.JsonConvert.SerializeObject(m_playerDeck);
		PlayerPrefs.SetString("PlayerDeck", json);

		//this is setting the card deck minus the card that was just found.
		string cardDeckJson = Newtonsoft.Json.JsonConvert.SerializeObject(m_cardDeck);
		PlayerPrefs.SetString("CardDeck", cardDeckJson);
			
	}

	/// <summary>
	/// Calls GetARandomSplice until every item is owned, saving both decks after each draw.
	/// </summary>
	public void PickAllCards()
	{
		bool picking = true;

		if(m_playerCards >= m_items.Length)
		{
			picking = false;
			return;
		}

		while(picking)
		{
			GetARandomSplice();

			if(m_playerCards >= m_items.Length)
			{
				picking = false;
			}
		}
	}
	
	public void ShowTheCards(float delay)
	{
		// The flag limits the reveal to once per instance.
		if(isFirstTimeShown)
		{
			StartCoroutine(ShowPlayerCards(delay));
			isFirstTimeShown = false;
		}
	}
	
	IEnumerator ShowPlayerCards(float delay)
	{
		// The snapshot is taken before the wait, so cards drawn during the delay are not counted
		// or revealed a second time.
		int[] playerCards = m_playerDeck.ToArray();

		yield return new WaitForSeconds(delay);
		foreach(int item in playerCards)
		{
			Slot s = m_itemDictionary[item].GetComponent<Slot>();
			s.ShowInformation();
			m_playerCards ++;
		}
		UpdateMyCollectionStats();

		if(m_inventoryUI)
		{			
			// Start set alpha to 0 to hide the build. Here the inventory is deactivated and set
			// back to full opacity, ready to be shown later.
			m_inventoryUI.gameObject.SetActive(false);
			if(m_addBlurEffect)
			{
				m_inventoryUI.gameObject.AddComponent<BlurBackgroundOnEnable>();
			}
			m_inventoryUI.alpha = 1;
		}
		else
		{
			Debug.LogError("No Inventory Canvas Group to set up!");
		}
	}

	public void ResetAll()
	{
		PlayerPrefs.DeleteKey("PlayerDeck");
		PlayerPrefs.DeleteKey("CardDeck");
		// DeleteAll clears every PlayerPrefs key, including the two removed above.
		PlayerPrefs.DeleteAll();
	}

	public void PopulateCreditScreen()
	{
		foreach (Item slotItem in m_items)
		{
			GameObject go = Instantiate(m_creditSlot, m_creditsContentContainer.transform.position, m_creditsContentContainer.transform.rotation);
			// Passing true keeps the spawn position. The scale is then reset to one.
			go.transform.SetParent(m_creditsContentContainer.transform, true);
			go.transform.localScale = Vector3.one;
			
			CreditsSlot cs = go.GetComponent<CreditsSlot>();
			if(cs)
			{
				cs.m_title.text = "\"" + slotItem.name + "\"";
				string body = "Photo Author: " + slotItem.photo_author + "\n";
				body += "Photo Date: " + slotItem.date + "\n";
				body += "Copyright: " + slotItem.copyright + "\n";

				cs.m_body.text = body;
			}
		}
	}
}
