/*
 * Drives the splice and collection scenes through Engine and checks what they show and store in
 * PlayerPrefs. Tally seeds the prefs a ScoreTally reads, builds its scene and steps one frame.
 * Collection and Saved do the same job for the ItemDatabase scene and its JSON decks. The tests
 * cover the wallet sum, skill titles and splice buttons, drawing and saving splices, a full
 * collection, weighted draws and rarity colours.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tally and skill meter; the splice collection.</summary>
public class SpliceTests : EngineReset
{
	/// <summary>
	/// The level score is fixed at 320 and strands available at 2, so the wallet shown is wallet +
	/// 320; for example, 100 gives 420. Engine.Reset runs first so one test can build several
	/// tallies in a row.
	/// </summary>
	static ScoreTally Tally(int wallet, int deaths, int nucleotides, int strands, int complete, int nucleotidesAvailable = 2)
	{
		Engine.Reset();
		PlayerPrefs.SetInt("Wallet", wallet);
		PlayerPrefs.SetInt("LevelScore", 320);
		PlayerPrefs.SetInt("DNA_PickUp", 2);
		PlayerPrefs.SetInt("player_DNA_PickUp", strands);
		PlayerPrefs.SetInt("Neucliotide", nucleotidesAvailable);
		PlayerPrefs.SetInt("player_Neucliotide", nucleotides);
		PlayerPrefs.SetInt("Deaths", deaths);
		PlayerPrefs.SetInt("DidCompleteLevel", complete);
		Engine.Build(Scenes.Splice);
		// One 0.02 step lets the scene's objects start before the tally is read.
		Engine.Step(0.02f);
		return Object.FindObjectOfType<ScoreTally>();
	}

	[Fact]
	public void TallyShowsTheLevelAddsItToTheWalletAndOffersASplice()
	{
		ScoreTally tally = Tally(100, 0, 2, 2, 1);
		Assert.Equal("320", tally.m_levelScore.text);
		Assert.Equal("420", tally.m_wallet.text);
		Assert.Equal("2/2", tally.m_DNAStrands.text);
		Assert.Equal("2/2", tally.m_neucleotides.text);
		// All three conditions hold here (0 deaths, 2 of 2 nucleotides, 2 of 2 strands), and each
		// adds one line.
		Assert.Equal("+ No deaths\n+ Nucleotides gathered\n+ All DNA strands found\n", tally.m_skillsList.text);
		Assert.Equal("Master Splicer", tally.m_skillTitle.text);
		Assert.Equal(1f, tally.m_nextSpliceProgressBar.fillAmount);
		Assert.True(tally.m_spliceAvailable.interactable);
		// The notification only appears after about a second of running.
		Run(1.1f);
		Assert.Equal("New Splice Available!", tally.m_spliceNotification.text);

		// Destroying the tally and stepping a frame moves the level score into the stored wallet,
		// so LevelScore reads 0 and Wallet reads 420.
		Object.Destroy(tally.gameObject);
		Engine.Step(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelScore"));
		Assert.Equal(420, PlayerPrefs.GetInt("Wallet"));
	}

	[Fact]
	public void SkillMeterAndSpliceButtonsFollowTheirConditions()
	{
		// -100 + 320 leaves 220, which is too little for a splice, so the button is off and its
		// text fades to alpha 0.3; one death, one nucleotide and one strand earn no skill line.
		ScoreTally tally = Tally(-100, 1, 1, 1, 1);
		Assert.Equal("", tally.m_skillsList.text);
		Assert.Equal("Beginner", tally.m_skillTitle.text);
		Assert.False(tally.m_spliceAvailable.interactable);
		Assert.Equal(0.3f, tally.m_spliceAvailable.GetComponentsInChildren<Text>()[0].color.a, 3);
		// No deaths alone gives Runner, adding all nucleotides gives Splicer, and an incomplete
		// level stays Beginner even with everything gathered.
		Assert.Equal("Runner", Tally(0, 0, 1, 1, 1).m_skillTitle.text);
		Assert.Equal("Splicer", Tally(0, 0, 2, 1, 1).m_skillTitle.text);
		Assert.Equal("Beginner", Tally(0, 0, 2, 2, 0).m_skillTitle.text);
		// -20 + 320 = 300 is just enough to enable a splice.
		Assert.True(Tally(-20, 0, 2, 2, 1).m_spliceAvailable.interactable);
		Assert.Equal("2/2", Tally(0, 0, 0, 2, 1, 0).m_DNAStrands.text);

		tally = Tally(300, 0, 2, 2, 1);
		Assert.True(tally.m_spliceAvailable.interactable);
		// Each UpdateScoreTallies spends 300: 620 drops to 320, then to 20, after which the begin
		// button turns off.
		tally.UpdateScoreTallies();
		Assert.Equal(320, PlayerPrefs.GetInt("Wallet"));
		Assert.True(tally.m_beginSpliceSelection.interactable);
		tally.UpdateScoreTallies();
		Assert.Equal("20", tally.m_wallet.text);
		Assert.False(tally.m_beginSpliceSelection.interactable);
	}

	/// <summary>
	/// Loads scene index 3, then runs just over a second so the ItemDatabase has built its slots
	/// and texts.
	/// </summary>
	static ItemDatabase Collection()
	{
		Application.LoadLevel(3);
		Engine.Step(0.02f);
		Run(1.1f);
		return Object.FindObjectOfType<ItemDatabase>();
	}

	/// <summary>
	/// Decks are stored as JSON lists of card ids under a string key.
	/// </summary>
	static List<int> Saved(string key)
	{
		return Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString(key));
	}

	[Fact]
	public void DrawingASpliceRevealsItsSlotAndSavesTheDecks()
	{
		Scenes.AddAll();
		PlayerPrefs.SetInt("Wallet", 700);
		Application.LoadLevel(3);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		// Two steps are needed before the 5 panels and 10 slots exist.
		Assert.Equal(5, Object.FindObjectsOfType(typeof(Panel)).Length);
		Assert.Equal(10, Object.FindObjectsOfType(typeof(Slot)).Length);
		Assert.Equal("\"Red Fox\"", GameObject.Find("Credits").GetComponentsInChildren<CreditsSlot>()[0].m_title.text);
		Run(1.1f);
		ItemDatabase database = Object.FindObjectOfType<ItemDatabase>();
		Assert.Equal("0%", database.m_percentageFound.text);

		// A draw costs 300 of the 700, moves one id from CardDeck to PlayerDeck and adds one card
		// of ten to the percentage.
		database.GetARandomSplice();
		Assert.Equal("10%", database.m_percentageFound.text);
		Assert.Equal("400", database.m_scores.m_wallet.text);
		Assert.Equal("1", database.m_spliceQuantity.text);
		List<int> owned = Saved("PlayerDeck");
		Assert.Single(owned);
		Assert.Equal(9, Saved("CardDeck").Count);
		Assert.DoesNotContain(owned[0], Saved("CardDeck"));
		// The drawn slot is the one named after the splice title, and the scroll view is centred
		// on it.
		Slot slot = System.Array.Find(database.m_panelContentContainer.GetComponentsInChildren<Slot>(), s => s.name == database.m_spliceTitle.text);
		Assert.Equal(owned[0], slot.m_slotItem.id);
		Assert.Equal("icons/" + owned[0], slot.m_slotImage.sprite.name);
		Assert.Equal("1/2", slot.m_panel.m_percent.text);
		Vector3 view = database.m_scrollRect.transform.position;
		Assert.Equal(view.x, slot.transform.position.x, 3);
		Assert.Equal(view.y, slot.transform.position.y, 3);

		slot.m_panel.PickACard();
		Assert.Equal(2, Saved("PlayerDeck").Count);
	}

	[Fact]
	public void AFullCollectionIsSavedWholeAndDrawsNoMore()
	{
		Scenes.AddAll();
		ItemDatabase database = Collection();
		// PickAllCards empties CardDeck into PlayerDeck and shows the popup; a later draw from the
		// empty deck charges nothing.
		database.PickAllCards();
		Assert.Equal("100%", database.m_percentageFound.text);
		Assert.Equal(10, Saved("PlayerDeck").Count);
		Assert.Empty(Saved("CardDeck"));
		Assert.Equal(1f, GameObject.Find("PopupPanel").GetComponent<CanvasGroup>().alpha);
		string wallet = database.m_scores.m_wallet.text;
		database.GetARandomSplice();
		Assert.Equal(wallet, database.m_scores.m_wallet.text);

		// Reloading the scene reads the saved full deck back.
		database = Collection();
		Assert.Equal("100%", database.m_percentageFound.text);
		database.ResetAll();
		Assert.False(PlayerPrefs.HasKey("PlayerDeck"));
		Assert.False(PlayerPrefs.HasKey("Wallet"));
	}

	[Fact]
	public void RarerCardsAreDrawnLessOften()
	{
		Scenes.AddAll();
		// A fixed seed makes the 60 rounds repeatable, and clearing the prefs each round makes
		// every draw the first from a full deck.
		Random.InitState(7);
		int[] firsts = new int[10];
		for (int i = 0; i < 60; i++)
		{
			PlayerPrefs.DeleteAll();
			Application.LoadLevel(3);
			Engine.Step(0.02f);
			Engine.Step(0.02f);
			Engine.Step(0.02f);
			Object.FindObjectOfType<ItemDatabase>().GetARandomSplice();
			firsts[Saved("PlayerDeck")[0]]++;
		}
		// Ids 6 and 0 must come up more often than ids 1, 5 and 9.
		Assert.True(firsts[6] > firsts[1] + firsts[5]);
		Assert.True(firsts[0] > firsts[9]);
	}

	[Fact]
	public void RarityColoursChangeBelowFiveAndTwentyFivePercent()
	{
		Scenes.AddAll();
		Application.LoadLevel(3);
		Run(0.06f);
		Slot slot = (Slot)Object.FindObjectsOfType(typeof(Slot))[0];
		PopupPanel popup = Object.FindObjectOfType<PopupPanel>();
		// These bounds straddle 0.05 and 0.25: below 0.05 is yellow, from 0.05 up to 0.25 is blue,
		// and 0.25 is grey.
		float[] bounds = { 0.0499f, 0.05f, 0.2499f, 0.25f };
		Color[] colours = { Color.yellow, Color.blue, Color.blue, Color.grey };
		for (int i = 0; i < bounds.Length; i++)
		{
			// Id 3 is what the large/3 sprite check relies on.
			Item item = new Item("Test", 3, "Testus", "Small", "Lab", "A test.", "Nobody", Item.ItemType.Insect, bounds[i], "None");
			slot.UpdateSlot(item);
			slot.ShowInformation();
			Assert.Equal(colours[i], slot.m_rarityIcon.color);
			popup.LoadPanel(item);
			Assert.Equal(colours[i], popup.m_rarityIcon.color);
			Assert.Equal(colours[i], popup.RarityIconParticls.startColor);
		}
		Assert.Equal("(Testus)", popup.m_genus.text);
		Assert.Equal("large/3", popup.m_panelImage.sprite.name);
		// Hiding the popup fades it to 0 and brings my collection back to full alpha.
		popup.ShowPanel(false);
		Assert.Equal(0f, popup.GetComponent<CanvasGroup>().alpha);
		Assert.Equal(1f, popup.m_myCollection.alpha);
	}
}
