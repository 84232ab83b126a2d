/*
 * Runs a per-weapon upgrade panel with four separate upgrade tracks. Each track's level is stored
 * in PlayerPrefs under "grdlvl" plus the track digit plus the weapon index, so track 2 of weapon 5
 * is "grdlvl25". Start fills in any missing keys with zero and then draws the panel. Each Upgrade
 * method spends MM.money on one track, raises that key, saves the money and calls RebuildStats to
 * redraw. Every read uses MM.Instance.currWeapon, so RebuildStats must run again whenever that
 * value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Grader : MonoBehaviour {

	private int grdlvl1, grdlvl2, grdlvl3, grdlvl4;
	private Shop shop;
	/// <summary>
	/// Each headed group is one track: its buy button, a cost table indexed by current level, the
	/// text that shows the next cost, and one marker image per level.
	/// </summary>
	[Header(">>>!!!<<<")]
	public Button btn_BuyAGrade;
	/// <summary>
	/// Needs an entry at the capped level too (six entries for a cap of 5), because both
	/// RebuildStats and Upgrade read the cost at the current level before the cap is tested.
	/// </summary>
	public int[] upgradeCost;
	public Text gradeCostText;
	public GameObject[] Markers;
	[Header(">>>!!!<<<")]
	public Button btn_BuyAGrade1;
	public int[] upgradeCost1;
	public Text gradeCostText1;
	public GameObject[] Markers1;
	[Header(">>>!!!<<<")]
	public Button btn_BuyAGrade2;
	public int[] upgradeCost2;
	public Text gradeCostText2;
	public GameObject[] Markers2;
	[Header(">>>!!!<<<")]
	public Button btn_BuyAGrade3;
	public int[] upgradeCost3;
	public Text gradeCostText3;
	public GameObject[] Markers3;

	void Start () {
		shop = FindObjectOfType<Shop>();
		// Covers weapon indices 0 to 11 and tracks 0 to 3; keys that already exist keep their
		// saved level.
		for(int i = 0; i < 12; i++){
			for(int j = 0; j < 4; j++){
				if(!PlayerPrefs.HasKey("grdlvl"+j+i))
					PlayerPrefs.SetInt("grdlvl"+j+i, 0);
			}
		}
		RebuildStats ();
	}
	
	public void RebuildStats(){
		// Every marker is dimmed to alpha 100 first, so markers lit for another weapon or a higher
		// level do not stay lit.
		foreach (var go in Markers) 
			go.GetComponent<Image>().color = new Color32(255,255,255,100);
		foreach (var go in Markers1) 
			go.GetComponent<Image>().color = new Color32(255,255,255,100);
		foreach (var go in Markers2) 
			go.GetComponent<Image>().color = new Color32(255,255,255,100);
		foreach (var go in Markers3) 
			go.GetComponent<Image>().color = new Color32(255,255,255,100);
		
		// Lights the first N markers at full alpha, where N is the saved level; each Markers array
		// needs at least as many entries as its track's cap.
		for (int i = 0; i < PlayerPrefs.GetInt("grdlvl0" + MM.Instance.currWeapon); i++)
			Markers[i].GetComponent<Image>().color = new Color32(255,255,255,255);

		for (int i = 0; i < PlayerPrefs.GetInt("grdlvl1" + MM.Instance.currWeapon); i++)
			Markers1[i].GetComponent<Image>().color = new Color32(255,255,255,255);

		for (int i = 0; i < PlayerPrefs.GetInt("grdlvl2" + MM.Instance.currWeapon); i++)
			Markers2[i].GetComponent<Image>().color = new Color32(255,255,255,255);

		for (int i = 0; i < PlayerPrefs.GetInt("grdlvl3" + MM.Instance.currWeapon); i++) 
			Markers3[i].GetComponent<Image>().color = new Color32(255,255,255,255);

		// Shows the price of the next level; at the cap this still indexes the table, which is why
		// the tables need that extra entry.
		gradeCostText.text = upgradeCost[PlayerPrefs.GetInt("grdlvl0" + MM.Instance.currWeapon)] + "";
		gradeCostText1.text = upgradeCost1[PlayerPrefs.GetInt("grdlvl1" + MM.Instance.currWeapon)] + "";
		gradeCostText2.text = upgradeCost2[PlayerPrefs.GetInt("grdlvl2" + MM.Instance.currWeapon)] + "";
		gradeCostText3.text = upgradeCost3[PlayerPrefs.GetInt("grdlvl3" + MM.Instance.currWeapon)] + "";

		// Caps differ per track (5, 7, 4, 5); at the cap the button and its price are hidden, and
		// below it both are shown again.
		if(PlayerPrefs.GetInt("grdlvl0" + MM.Instance.currWeapon) == 5){
			btn_BuyAGrade.gameObject.SetActive(false);
			gradeCostText.gameObject.SetActive(false);
		}else{
			btn_BuyAGrade.gameObject.SetActive(true);
			gradeCostText.gameObject.SetActive(true);
		}

		if(PlayerPrefs.GetInt("grdlvl1" + MM.Instance.currWeapon) == 7){
			btn_BuyAGrade1.gameObject.SetActive(false);
			gradeCostText1.gameObject.SetActive(false);
		}else{
			btn_BuyAGrade1.gameObject.SetActive(true);
			gradeCostText1.gameObject.SetActive(true);
		}

		if(PlayerPrefs.GetInt("grdlvl2" + MM.Instance.currWeapon) == 4){
			btn_BuyAGrade2.gameObject.SetActive(false);
			gradeCostText2.gameObject.SetActive(false);
		}else{
			btn_BuyAGrade2.gameObject.SetActive(true);
			gradeCostText2.gameObject.SetActive(true);
		}

		if(PlayerPrefs.GetInt("grdlvl3" + MM.Instance.currWeapon) == 5){
			btn_BuyAGrade3.gameObject.SetActive(false);
			gradeCostText3.gameObject.SetActive(false);
		}else{
			btn_BuyAGrade3.gameObject.SetActive(true);
			gradeCostText3.gameObject.SetActive(true);
		}

	}
	
	public void Upgrade(){
		// Buys only when the player can afford the cost at the current level and the level is
		// below 5; otherwise nothing happens.
		if(MM.money >= upgradeCost[PlayerPrefs.GetInt("grdlvl0"+MM.Instance.currWeapon)] && PlayerPrefs.GetInt("grdlvl0"+MM.Instance.currWeapon) < 5){
			MM.money -= upgradeCost[PlayerPrefs.GetInt("grdlvl0"+MM.Instance.currWeapon)];
			// The level is raised before RebuildStats so the redraw shows the new marker and the
			// next price.
			PlayerPrefs.SetInt("grdlvl0"+MM.Instance.currWeapon, PlayerPrefs.GetInt("grdlvl0"+MM.Instance.currWeapon)+1);
			MM.Instance.Displayer();
			PlayerPrefs.SetInt("money", MM.money);
			RebuildStats();
			MM.Instance.AdsCounter(3);
			FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Buy a Weapon Upgrade");
		}
	}

	public void Upgrade1(){
		// Same purchase flow as Upgrade, for track 1 with a cap of 7.
		if(MM.money >= upgradeCost1[PlayerPrefs.GetInt("grdlvl1"+MM.Instance.currWeapon)]&& PlayerPrefs.GetInt("grdlvl1"+MM.Instance.currWeapon) < 7){
			MM.money -= upgradeCost1[PlayerPrefs.GetInt("grdlvl1"+MM.Instance.currWeapon)];
			PlayerPrefs.SetInt("grdlvl1"+MM.Instance.currWeapon, PlayerPrefs.GetInt("grdlvl1"+MM.Instance.currWeapon)+1);
			MM.Instance.Displayer();
			PlayerPrefs.SetInt("money", MM.money);
			RebuildStats();
			MM.Instance.AdsCounter(3);
			FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Buy a Weapon Upgrade");
		}
	}

	public void Upgrade2(){
		// Track 2, capped at 4.
		if(MM.money >= upgradeCost2[PlayerPrefs.GetInt("grdlvl2"+MM.Instance.currWeapon)] && PlayerPrefs.GetInt("grdlvl2"+MM.Instance.currWeapon) < 4){
			MM.money -= upgradeCost2[PlayerPrefs.GetInt("grdlvl2"+MM.Instance.currWeapon)];
			PlayerPrefs.SetInt("grdlvl2"+MM.Instance.currWeapon, PlayerPrefs.GetInt("grdlvl2"+MM.Instance.currWeapon)+1);
			MM.Instance.Displayer();
			PlayerPrefs.SetInt("money", MM.money);
			RebuildStats();
			MM.Instance.AdsCounter(3);
			FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Buy a Weapon Upgrade");
		}
	}

	public void Upgrade3(){
		// Track 3, capped at 5.
		if(MM.money >= upgradeCost3[PlayerPrefs.GetInt("grdlvl3"+MM.Instance.currWeapon)] && PlayerPrefs.GetInt("grdlvl3"+MM.Instance.currWeapon) < 5){
		MM.money -= upgradeCost3[PlayerPrefs.GetInt("grdlvl3"+MM.Instance.currWeapon)];
		PlayerPrefs.SetInt("grdlvl3"+MM.Instance.currWeapon, PlayerPrefs.GetInt("grdlvl3"+MM.Instance.currWeapon)+1);
		MM.Instance.Displayer();
		PlayerPrefs.SetInt("money", MM.money);
		RebuildStats();
		MM.Instance.AdsCounter(3);
		FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Buy a Weapon Upgrade");
		}
	}
}
