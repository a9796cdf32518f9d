/*
 * Builds the end-of-level tally from PlayerPrefs. GetScores adds the level score to the saved
 * wallet, and Awake fills in the labels, the progress bar toward the next splice card and a skill
 * meter that shows one of four icons. If the wallet covers m_costPerCard, Start enables the splice
 * buttons and shows a delayed notice, and UpdateScoreTallies charges one card. OnDisable resets
 * the stored level score to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Workshop;

public class ScoreTally : MonoBehaviour {

	public Text m_DNAStrands;
	public Text m_spliceNotification;
	public Text m_levelScore;
	public Text m_neucleotides;
	public Text m_deaths;
	public Text m_wallet;
	public Image m_nextSpliceProgressBar;

	public Image m_skillProgress;
	public Text m_skillsList;
	public GameObject[] m_skillIcons;
	public Text m_skillTitle;

	public CanvasGroup m_getSplicePanel;
	public Button m_spliceAvailable;
	public Button m_beginSpliceSelection;

	int m_levelAmount;
	[HideInInspector] public int m_walletAmount;
	int m_strandsAvailable = 0;
	int m_strandsFound = 0;
	int m_neucleotidesAvailable = 0;
	int m_neucleotidesFound = 0;
	int m_deathCount;

	public int m_costPerCard = 300;

	void Awake() {
		// The panel is hidden here by alpha; Start then deactivates it and sets alpha back to 1.
		m_getSplicePanel.alpha = 0;
		GetScores();
		foreach(GameObject go in m_skillIcons) {
			go.SetActive(false);
		}

		// With no strands available, the strand label keeps its text from the scene.
		if(m_strandsAvailable >= 1) {
			m_DNAStrands.text = m_strandsFound.ToString() +"/"+m_strandsAvailable.ToString();

		}
		m_levelScore.text = m_levelAmount.ToString();
		m_deaths.text = m_deathCount.ToString();
		m_neucleotides.text = m_neucleotidesFound.ToString() + "/" + m_neucleotidesAvailable.ToString();
		m_wallet.text = m_walletAmount.ToString();

		// The cast to float makes 150 of 300 give 0.5 instead of integer 0, and a wallet of 450
		// gives 1.5, which is clamped to a full bar.
		float percentageOfSkillToSplice = (float) m_walletAmount / m_costPerCard;

		if(percentageOfSkillToSplice > 1)
			percentageOfSkillToSplice = 1.0f;

		m_nextSpliceProgressBar.fillAmount = percentageOfSkillToSplice;
		m_spliceNotification.text = string.Empty;

		// Skill meter
		int hasCompletedLevel = PlayerPrefs.GetInt("DidCompleteLevel");
		float progressBar = 0f;
		m_skillsList.text = string.Empty;
		// Each goal met adds 0.33, so three goals give 0.99. No goal counts unless
		// DidCompleteLevel is positive.
		if(m_deathCount == 0 && hasCompletedLevel > 0) {
			m_skillsList.text += "+ No deaths\n";
			progressBar += 0.33f;
		}
		if (m_neucleotidesFound > 1 && hasCompletedLevel > 0) {
			m_skillsList.text += "+ Nucleotides gathered\n";
			progressBar += 0.33f;
		}
		if (m_strandsFound >= m_strandsAvailable && hasCompletedLevel > 0) {
			m_skillsList.text += "+ All DNA strands found\n";
			progressBar += 0.33f;
		}
		m_skillProgress.fillAmount = progressBar;

		// 0, 1, 2 or 3 goals (0, 0.33, 0.66, 0.99) select icons 0 to 3, so m_skillIcons needs at
		// least four entries.
		if (progressBar > 0.9f) {
			m_skillIcons[3].SetActive(true);
			m_skillTitle.text = m_skillIcons[3].name;
		}
		else if(progressBar > 0.6f) {
			m_skillIcons[2].SetActive(true);
			m_skillTitle.text = m_skillIcons[2].name;
		} 
		else if(progressBar > 0.3f) {
			m_skillIcons[1].SetActive(true);
			m_skillTitle.text = m_skillIcons[1].name;
		} 
		else {
			m_skillIcons[0].SetActive(true);
			m_skillTitle.text = m_skillIcons[0].name;
		}

		EnableButton(m_spliceAvailable, false);
		EnableButton(m_beginSpliceSelection, false);
	}

	void Start() {
		if(m_walletAmount >= m_costPerCard) {
			EnableButton(m_spliceAvailable, true);
			EnableButton(m_beginSpliceSelection, true);
			StartCoroutine(ShowText(m_spliceNotification, "New Splice Available!" , 1.0f));
		}
		m_getSplicePanel.gameObject.SetActive(false);
		m_getSplicePanel.alpha = 1f;
	}

	void OnDisable()
	{
		PlayerPrefs.SetInt("LevelScore", 0);
		if(PlayerPrefs.HasKey("Wallet"))
			PlayerPrefs.SetInt("Wallet",m_walletAmount);
	}

	/// <summary>
	/// Also fades every child Text label to 30% alpha when disabled and restores full alpha when
	/// enabled.
	/// </summary>
	void EnableButton(Button b, bool state) {
		b.interactable = state;
		Text[] textComp = b.gameObject.GetComponentsInChildren<Text>();
		foreach(Text t in textComp) {
			if(state == false) {
				t.color = new Color(t.color.r, t.color.g, t.color.b, 0.3f);
			} else {
			 	t.color = new Color(t.color.r, t.color.g, t.color.b, 1f);
			}
		}
	}

	public void UpdateScoreTallies() {
		// The buttons stay enabled only if another card is still affordable: 700 minus 300 leaves
		// 400, which keeps them on.
		m_walletAmount -= m_costPerCard;
		if(m_walletAmount < m_costPerCard) {
			EnableButton(m_spliceAvailable, false);
			EnableButton(m_beginSpliceSelection, false);
		}
		m_wallet.text = m_walletAmount.ToString();
		PlayerPrefs.SetInt("Wallet",m_walletAmount);
	}

	IEnumerator ShowText(Text t, string str, float delay) {
		yield return new WaitForSeconds(delay);
		t.text = str;
	}

	void GetScores() {

		m_levelAmount = PlayerPrefs.GetInt("LevelScore");
		if(m_levelAmount < 0)
			m_levelAmount = 0;

		if(PlayerPrefs.HasKey("Wallet")) {
			m_walletAmount = PlayerPrefs.GetInt("Wallet");
		}

		m_walletAmount += m_levelAmount;
		PlayerPrefs.SetInt("Wallet", m_walletAmount);

		m_neucleotidesAvailable = PlayerPrefs.GetInt("Neucliotide");
		m_neucleotidesFound = PlayerPrefs.GetInt("player_Neucliotide");

		m_strandsAvailable = PlayerPrefs.GetInt("DNA_PickUp");
		m_strandsFound = PlayerPrefs.GetInt("player_DNA_PickUp");

		m_deathCount = PlayerPrefs.GetInt("Deaths");
	}
}
