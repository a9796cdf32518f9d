/*
 * Shows one item type's progress as owned/total. Each Slot.ShowInformation adds one through
 * UpdatePlayerAmount, which also refreshes the database's overall percentage. PickACard draws
 * through the database.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class Panel : MonoBehaviour {

	public Item.ItemType 	m_itemType;
	public GameObject		m_grid;
	public Text 			m_label, m_percent;
	public ItemDatabase		m_database;
	
	private int m_total, m_playerCount;

	public void UpdatePlayerAmount(int playerCount)
	{
		m_playerCount += playerCount;

		m_percent.text = m_playerCount.ToString() + "/" + m_total.ToString();
		if(m_database)
		{
			m_database.UpdateMyCollectionStats();
		}
	}

	public void UpdateTotalAmount(int totalAmount)
	{
		m_total = totalAmount;
		m_percent.text = "0/" + totalAmount.ToString();
	}

	public void PickACard()
	{
		m_database.GetARandomSplice();
	}
}
