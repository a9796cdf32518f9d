/*
 * A serializable data record for one creature entry, carrying identity, category, probability,
 * descriptive text and photo credit fields as auto-properties.
 */
using UnityEngine;
using System;

[Serializable]
public class Item 
{
	
	// flags to identify semantic group to which the item belongs.
	[Serializable]
	public enum ItemType{ Mammals = 0, Birds = 1, Aquatic = 2, Insect = 3, Reptiles = 4 };
	
	/// <summary>
	/// Sets ten properties; diet, desc_source, photo_src, photo_url and date stay null, and
	/// itemCredit is stored in photo_author.
	/// </summary>
	public Item(string itemName, int itemID, string itemGenusName, string itemSize, string itemHabitat, string itemDescription, string itemCredit, ItemType itemType, float itemProbability,  string itemCopyright)
	{
		name = itemName;
		id = itemID;
		probability = itemProbability;
		description =  itemDescription;	
		photo_author = itemCredit;
		genus_name = itemGenusName;
		type = itemType;
		size = itemSize;
		habitat = itemHabitat;
		copyright = itemCopyright;
	}

    /// <summary>
    /// Leaves every string null, id and probability at zero and type at Mammals, the enum's zero
    /// value.
    /// </summary>
    public Item() { }
	
	public int id { get; set; }
	public float probability { get; set; }
	public ItemType type { get; set; }
	public string name { get; set; } 
	public string genus_name { get; set; } 
	public string habitat { get; set; } 
	public string size { get; set; }
	public string diet { get; set; }
	public string description { get; set; }
	public string desc_source { get; set; }
	public string photo_src { get; set; }
	public string photo_url { get; set; }
	public string photo_author { get; set; }
	public string date { get; set; }
	public string copyright { get; set; }


}
