/*
 * Runs the home menu: mode choice, player and arena selection, unlocking, the sound toggle,
 * rewards and scene launch. Unlock state lives in GlobalValues.Players and GlobalValues.Arenas as
 * comma-separated flags, split in Start into playerStatus and arenaStatus; "1" marks a locked
 * entry, "0" an unlocked one, and each unlock writes the joined array back. Scroll page-change
 * handlers store the current page in GlobalValues ids and show either a price or a rate/like badge
 * on the select button. Selecting a locked entry fills the shared go1, goContent, price, sPid and
 * goOverlay fields and opens confirmPanel, whose text processConfirmation later matches to choose
 * the unlock path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using UnityEngine.UI.Extensions;

public class HomeScript : MonoBehaviour {

	public GameObject bg_sound;
	public GameObject Ads;
	public GameObject removeAds_Panel;
	public GameObject homePanel;
	public GameObject singlePanel;
	public GameObject doublePanel;
	public GameObject arenaPanel;

	public GameObject p1Tx;
	public GameObject p2Tx;
	public GameObject p1nBtn;
	public GameObject p1pBtn;
	public GameObject p1scroll;
	public GameObject p1tick;
	public GameObject p2nBtn;
	public GameObject p2pBtn;
	public GameObject p2scroll;
	public GameObject p2tick;
    public GameObject confirmPanel;


    public Animator removeAds_Anim;
	GameObject go;
	public GameObject adsButton;
    public GameObject leaderBtn;
	public GameObject music_on;
	public GameObject music_off;
	public GameObject share_btn;

	/// <summary>
	/// Each scroll content holds its pages under child 0; updateSelection and purchaseItem expect
	/// each page's child 1 to be its lock marker.
	/// </summary>
	public GameObject sContent,dsContent,ddContent,arContent;
	/// <summary>
	/// Select buttons use child 0 as the price group (its child 1 is the price Text), child 1 as
	/// the plain select look and child 2 as the rate/like badge; see showCoins and hideCoins.
	/// </summary>
	public GameObject sBtn,dsBtn,ddBtn,arBtn;
    /// <summary>
    /// Overlays mirror the buttons, with child 0 as the price group and child 1 as the badge;
    /// ssOverlay pairs with dsBtn and dsOverlay with ddBtn.
    /// </summary>
    public GameObject sOverlay,ssOverlay,dsOverlay,arOverlay;
    /// <summary>
    /// Set by SingleMode and cleared by selectionBackClicked; startGame and arenaBackClicked branch
    /// on it.
    /// </summary>
    bool isSingle;
	bool p1Selected=false,p2Selected=false;
    public Text coins,confirmationTx;
	string[] playerStatus;
	string[] arenaStatus;
    /// <summary>
    /// Pending unlock target, recorded by selectArena or on_p_SelectClick and read by the
    /// coin-purchase branch of processConfirmation.
    /// </summary>
    GameObject go1, goContent,goOverlay;
    int price,sPid;
    
	// Use this for initialization
	void Start () {
		
		// Array positions match scroll page indices, so each string needs at least as many entries
		// as its content has pages.
		playerStatus = GlobalValues.Players.Split (',');
		arenaStatus = GlobalValues.Arenas.Split(',');
		// Sets normal time speed, so the Invoke delays and WaitForSeconds used in this script run
		// at real pace.
		Time.timeScale = 1;

		if (MostUsedMethod.Instance.shouldShowRemoveAdsButton ()) {
			adsButton.SetActive (true);
		} else {
			adsButton.SetActive (false);
		}

        if (MostUsedMethod.Instance.shouldShowLeaderboard())
        {
            leaderBtn.SetActive(true);
        }
        else
        {
            leaderBtn.SetActive(false);
        }

        if (MostUsedMethod.Instance.shouldShowShareBtn ()) {
			share_btn.SetActive (true);
		} else {
			share_btn.SetActive (false);
		}

		removeAds_Panel.SetActive (false);


		startAnim ();

		// Ads and sound objects are created once and kept across scene loads; the null checks stop
		// a duplicate being made each time this scene loads again.
		if (Ads_Script.current == null) {
			GameObject ad =Instantiate (Ads);
			ad.name = "Ads";
			DontDestroyOnLoad (ad);
		}

		if (SoundManager.current == null) {
			go = Instantiate (bg_sound);
			go.name = "Sound";
			DontDestroyOnLoad (go);
		}


        coins.text = GlobalValues.Coins.ToString();

		// UpdateSoundIcons reads SoundManager.current, so it runs after the sound object is
		// created above.
		UpdateSoundIcons ();
		// Hides the lock markers of already-unlocked pages on all three player scrollers and on
		// the arena scroller.
		updateSelection (sContent, playerStatus);
		updateSelection (dsContent, playerStatus);
		updateSelection (ddContent, playerStatus);
		updateSelection (arContent, arenaStatus);

	}

	/// <summary>
	/// startAnim and stopAnim call each other through Invoke, giving a loop of 1 second of
	/// animation followed by 4 seconds paused.
	/// </summary>
	void startAnim(){
		removeAds_Anim.enabled=true;
		Invoke ("stopAnim", 1f);
	}

	void stopAnim() {
		removeAds_Anim.enabled=false;
		Invoke ("startAnim", 4);
	}

	// Update is called once per frame
	void Update () {
        // Refreshed every frame so coin changes made anywhere show up without an explicit update.
        coins.text = GlobalValues.Coins.ToString();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

	public void SingleMode(){
        GameAnalytics.NewDesignEvent("SingleMode");
		isSingle = true;
        homePanel.SetActive (false);
		singlePanel.SetActive (true);
	}

	public void VsMode(){
        GameAnalytics.NewDesignEvent("VsMode");
        resetDoubleSelection ();
		homePanel.SetActive (false);
		doublePanel.SetActive (true);
	}
		
	public void UpdateSoundIcons(){
		if(SoundManager.current.isSound){
			music_on.SetActive (true);
			music_off.SetActive (false);
		}else{
			music_on.SetActive (false);
			music_off.SetActive (true);
		}
	}

	public void Soundchanger(){
		// Flips the shared sound flag, then syncs the on/off icons.
		SoundManager.current.isSound = !SoundManager.current.isSound;
		UpdateSoundIcons ();
	}
    
	public void RateUs(){
        GameAnalytics.NewDesignEvent("Rate");
        SoundManager.current.Play (0, false);
        // The first rating (Rate == 0) unlocks player index 1 for good and clears its badge on all
        // three player buttons; later calls only open the link.
        if(GlobalValues.Rate == 0)
        {
			playerStatus [1] = "0";
            GlobalValues.Players = string.Join(",", playerStatus);
            updateSelection(sContent, playerStatus);
            updateSelection(dsContent, playerStatus);
            updateSelection(ddContent, playerStatus);
            hideCoins(sBtn, sOverlay);
            hideCoins(dsBtn, ssOverlay);
            hideCoins(ddBtn, dsOverlay);
            GlobalValues.Rate = 1;
        }
		
		Application.OpenURL (MostUsedMethod.Instance.getRateUsLink());
	}

	public void LikeUs(){
        GameAnalytics.NewDesignEvent("Like");
        SoundManager.current.Play (0, false);
        // Works like RateUs for arenas: the first like unlocks arena index 1 and clears the arena
        // badge, and the link opens on every call.
        if (GlobalValues.Like == 0)
        {
            arenaStatus[1] = "0";
            GlobalValues.Arenas = string.Join(",", arenaStatus);
            updateSelection(arContent, arenaStatus);
            hideCoins(arBtn, arOverlay);
            GlobalValues.Like = 1;
        }
		Application.OpenURL (MostUsedMethod.Instance.getlikeUsLink());
	}

	public void ShareUs(){
        GameAnalytics.NewDesignEvent("Share");
        // One-time 100-coin reward guarded by GlobalValues.Share; the share call itself runs every
        // time.
        if (GlobalValues.Share == 0)
        {
			Toast.current.Show ("You have been rewarded with 100 coins.",1.5f);
            GlobalValues.Coins += 100;
            coins.text = GlobalValues.Coins.ToString();
            GlobalValues.Share = 1;
        }
        MostUsedMethod.Instance.shareMethod(string.Empty, "Let's see Who is better in Sumotori Wrestle.", !MostUsedMethod.isTakenAlready);
    }

	public void onRemoveAds(){
        GameAnalytics.NewDesignEvent("ViewShop");
        SoundManager.current.Play (0, false);
		removeAds_Panel.SetActive (true);
	}

	public void onCancelAds(){
        GameAnalytics.NewDesignEvent("ShopCancel");
        SoundManager.current.Play (0, false);
		removeAds_Panel.SetActive (false);
	}

	public void purchaseProduct(string purchase_me){
		SoundManager.current.Play (0, false);
	}

	public void RestorePurchases(){
		SoundManager.current.Play (0, false);
	}

    public void ShowLeaderboard()
    {
        GameAnalytics.NewDesignEvent("ViewLeaderboard");
        SoundManager.current.Play(0, false);
        GameCenter.leaderBoard();
    }

    /// <summary>
    /// Single-mode select handler. It records the current page as the pending unlock target. If the
    /// button shows a price (child 0) or the rate badge (child 2), it asks for confirmation;
    /// otherwise it sets the human player and a random opponent and moves to the arena panel.
    /// </summary>
    public void selectArena() {
        go1 = sBtn;
        goContent = sContent;
        price = GlobalValues.playersPrice[sContent.GetComponent<HorizontalScrollSnap>()._currentPage];
        sPid = sContent.GetComponent<HorizontalScrollSnap>()._currentPage;
        goOverlay = sOverlay;
        if (sBtn.transform.GetChild (0).gameObject.activeSelf || sBtn.transform.GetChild (2).gameObject.activeSelf) {
            if (sBtn.transform.GetChild (0).gameObject.activeSelf)
                confirmationTx.text = "Do you want to Unlock this player for "+price+" Coins???";
            else
                confirmationTx.text = "Do you want to rate our app to Unlock this player???";
            confirmPanel.SetActive (true);
        } else {
            singlePanel.SetActive (false);
            GlobalValues.player1Id = sPid;

            // Random.Range with ints excludes the upper bound, so the id is 0 to 8; it rerolls
            // until it lands on an unlocked player ("0"), and may draw the same id as player 1.
            GlobalValues.player2Id = UnityEngine.Random.Range (0, 9);
            while (playerStatus [GlobalValues.player2Id] == "1") {
                GlobalValues.player2Id = UnityEngine.Random.Range (0, 9);
            }

            singlePanel.SetActive (false);
            arenaPanel.SetActive (true);
        }
	}

	/// <summary>
	/// Shared by the single scroller and the VS player-one scroller; whether singlePanel is active
	/// decides which button and overlay get updated.
	/// </summary>
	public void pageChanged(HorizontalScrollSnap snap){
        GameObject obj, oLay;
        if (singlePanel.activeSelf)
        {
            obj = sBtn;
            oLay = sOverlay;
        }
        else {
            obj = dsBtn;
            oLay = ssOverlay;
        }
        
        // Locked page: page 1 shows the rate badge instead of a price (cVisible false), any other
        // page shows its price from GlobalValues.playersPrice. Unlocked pages get the plain select
        // look.
        if (playerStatus [snap._currentPage] == "1") {
            bool cVisible = true;
            if (snap._currentPage == 1)
                cVisible = false;
            showCoins (obj, GlobalValues.playersPrice [snap._currentPage].ToString (),cVisible,oLay);
		} else {
            hideCoins (obj,oLay);
		}


		// Written even for locked pages; selectArena and disableDoublePanel set the ids again from
		// the scrollers before play.
		GlobalValues.player1Id = snap._currentPage;

	}

	public void startGame(){
		// A locked arena (price or like badge visible) opens confirmation; otherwise scores are
		// zeroed and the scene for the current mode loads.
		if (arBtn.transform.GetChild (0).gameObject.activeSelf || arBtn.transform.GetChild (2).gameObject.activeSelf) {
            if (arBtn.transform.GetChild (0).gameObject.activeSelf)
                confirmationTx.text = "Do you want to Unlock this arena for "+GlobalValues.arenasPrice[GlobalValues.arenaId]+" Coins???";
            else
                confirmationTx.text = "Do you want to like us on Facebook to Unlock this arena???";
            confirmPanel.SetActive (true);
        } else {
            GameAnalytics.NewDesignEvent("FightingPlayer1", GlobalValues.player1Id);
            GameAnalytics.NewDesignEvent("FightingPlayer2", GlobalValues.player2Id);
            GameAnalytics.NewDesignEvent("FightingArena", GlobalValues.arenaId);
            GlobalValues.redScore = 0;
            GlobalValues.blueScore = 0;
            if (isSingle)
                Application.LoadLevel("SingleMode");
            else
                Application.LoadLevel("VSMode");
        }
	}

	public void arenaPageChanged(HorizontalScrollSnap snap){
		// Same locked/unlocked display rule as pageChanged, applied to the arena button, with page
		// 1 showing the like badge.
		if (arenaStatus [snap._currentPage] == "1") {
            bool cVisible = true;
            if (snap._currentPage == 1)
                cVisible = false;
            showCoins (arBtn, GlobalValues.arenasPrice [snap._currentPage].ToString (),cVisible,arOverlay);
		} else {
            hideCoins (arBtn,arOverlay);
		}
		GlobalValues.arenaId = snap._currentPage;

	}

	public void p2Changed(HorizontalScrollSnap snap){
		// VS player-two version of pageChanged, updating ddBtn, dsOverlay and player2Id.
		if (playerStatus [snap._currentPage] == "1") {
            bool cVisible = true;
            if (snap._currentPage == 1)
                cVisible = false;
            showCoins (ddBtn, GlobalValues.playersPrice [snap._currentPage].ToString (),cVisible,dsOverlay);
		} else {
			hideCoins (ddBtn,dsOverlay);
		}
		GlobalValues.player2Id = snap._currentPage;

	}

	public void on_p_SelectClick(string pId){

        // "p1" targets the VS player-one scroller and any other value targets player two. A locked
        // pick opens confirmation; an unlocked pick locks in that side by hiding its text, arrows
        // and scroller and showing its tick.
        if (pId == "p1")
        {
            go1 = dsBtn;
            goContent = dsContent;
            price = GlobalValues.playersPrice[dsContent.GetComponent<HorizontalScrollSnap>()._currentPage];
            sPid = dsContent.GetComponent<HorizontalScrollSnap>()._currentPage;
            goOverlay = ssOverlay;
        }
        else {
            go1 = ddBtn;
            goContent = ddContent;
            price = GlobalValues.playersPrice[ddContent.GetComponent<HorizontalScrollSnap>()._currentPage];
            sPid = ddContent.GetComponent<HorizontalScrollSnap>()._currentPage;
            goOverlay = dsOverlay;
        }

		if (go1.transform.GetChild (0).gameObject.activeSelf || go1.transform.GetChild (2).gameObject.activeSelf) {
            if (go1.transform.GetChild (0).gameObject.activeSelf)
                confirmationTx.text = "Do you want to Unlock this player for "+price+" Coins???";
            else
                confirmationTx.text = "Do you want to rate our app to Unlock this player???";
            confirmPanel.SetActive (true);
        } else {
            if (pId == "p1") {
                p1Selected = true;
                p1Tx.SetActive (false);
                p1nBtn.SetActive (false);
                p1pBtn.SetActive (false);
                p1scroll.SetActive (false);
                p1tick.SetActive (true);
            } else {
                p2Selected = true;
                p2Tx.SetActive (false);
                p2nBtn.SetActive (false);
                p2pBtn.SetActive (false);
                p2scroll.SetActive (false);
                p2tick.SetActive (true);
            }
        }

		// Once both sides are picked, the panel switch waits 0.5 seconds, so the second tick stays
		// visible briefly.
		if (p1Selected && p2Selected) {
			Invoke ("disableDoublePanel", 0.5f);
		}
	}

	void disableDoublePanel(){
		// Ids come from the scrollers' current pages and replace whatever the page-change handlers
		// last wrote.
		GlobalValues.player1Id = dsContent.GetComponent<HorizontalScrollSnap> ()._currentPage;
		GlobalValues.player2Id = ddContent.GetComponent<HorizontalScrollSnap> ()._currentPage;
		doublePanel.SetActive (false);
		arenaPanel.SetActive (true);
	}

	void resetValues(){
		GlobalValues.player1Id = 0;
		GlobalValues.player2Id = 0;
		GlobalValues.arenaId = 0;
	}

	public void arenaBackClicked(){
		// Single mode returns to the single panel; VS mode clears both picks, which also
		// reactivates doublePanel.
		arenaPanel.SetActive (false);
		if (isSingle) {
			singlePanel.SetActive (true);
		} else {
			resetDoubleSelection ();
		}
	}

	public void selectionBackClicked(string pSelection){
		homePanel.SetActive (true);
		// Cleared on every return home; SingleMode sets it again.
		isSingle = false;
		if (pSelection == "single") {
			singlePanel.SetActive (false);
		} else {
			doublePanel.SetActive (false);
		}
	}

	public void get_free_coins(){
        GameAnalytics.NewDesignEvent("FreeCoins");
        // Subscribes to VideoDone before showing the ad and unsubscribes if the ad does not start,
        // so no handler is left attached.
        if (Ads_Script.current.canShowRewardedVideoAd ()) {
			GoogleMobileAdsDemoScript.VideoDone += videoAdWatched;
			if (!Ads_Script.current.ShowRewardedVideoAd ())
				GoogleMobileAdsDemoScript.VideoDone -= videoAdWatched;
		}
	}

	public void videoAdWatched(bool watched){
		// Grants 50 coins only when watched is true; the handler always detaches itself, so each
		// subscription rewards at most once.
		if (watched) {
			GlobalValues.Coins += 50;
			coins.text = GlobalValues.Coins.ToString ();
			Toast.current.Show ("You have been rewarded with 50 coins.",1.5f);
		}
		GoogleMobileAdsDemoScript.VideoDone -= videoAdWatched;
	}

	/// <summary>
	/// Example: a locked page priced 200 with c_visible true shows "200" in the price group on both
	/// button and overlay and hides both badges; page 1 (c_visible false) hides the price and shows
	/// the badges. The button's plain child 1 is hidden either way.
	/// </summary>
	void showCoins(GameObject obj,string price, bool c_visible, GameObject ovLay){
        obj.transform.GetChild (0).gameObject.SetActive (c_visible);
        ovLay.transform.GetChild(0).gameObject.SetActive(c_visible);
		obj.transform.GetChild (1).gameObject.SetActive (false);
		obj.transform.GetChild (0).GetChild (1).GetComponent<Text> ().text = price;
        ovLay.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = price;
        obj.transform.GetChild (2).gameObject.SetActive (!c_visible);
        ovLay.transform.GetChild(1).gameObject.SetActive(!c_visible);
	}

    /// <summary>
    /// Unlocked look: only the button's plain child 1 shows, and price groups and badges on both
    /// button and overlay are hidden.
    /// </summary>
    void hideCoins(GameObject obj,GameObject oLay)
    {
		obj.transform.GetChild (0).gameObject.SetActive (false);
		obj.transform.GetChild (1).gameObject.SetActive (true);
        obj.transform.GetChild(2).gameObject.SetActive(false);
        oLay.transform.GetChild(0).gameObject.SetActive(false);
        oLay.transform.GetChild(1).gameObject.SetActive(false);
    }

	/// <summary>
	/// Walks the pages of contents and hides the lock marker of each page whose flag is "0"; it
	/// never shows a marker again.
	/// </summary>
	void updateSelection(GameObject contents, string[] checkMe){
		for (int i = 0; i < contents.transform.GetChild (0).childCount; i++) {
			if (checkMe [i] == "0") {
				contents.transform.GetChild (0).GetChild (i).GetChild (1).gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Spends acPrice only when GlobalValues.Coins is at least that much; for example 150 coins and
	/// a price of 100 leave 50. On success it hides the page's lock marker, shows the plain button,
	/// marks the entry "0" and saves the joined string. Otherwise nothing changes and it returns
	/// false.
	/// </summary>
	bool purchaseItem(GameObject btn, int acPrice, GameObject contents, int selId, bool isPlayer,GameObject oLay){
		if (GlobalValues.Coins >= acPrice) {
			contents.transform.GetChild (0).GetChild (selId).GetChild (1).gameObject.SetActive (false);
            hideCoins(btn, oLay);
            GlobalValues.Coins -= acPrice;
			coins.text = GlobalValues.Coins.ToString ();
            if (isPlayer)
            {
                GameAnalytics.NewDesignEvent("UnlockPlayer", selId);
                playerStatus[selId] = "0";
                GlobalValues.Players = string.Join(",", playerStatus);
            }
            else
            {
                GameAnalytics.NewDesignEvent("UnlockArena", selId);
                arenaStatus[selId] = "0";
                GlobalValues.Arenas = string.Join(",", arenaStatus);
            }
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns both VS sides to their unpicked state and shows doublePanel; used when entering VS
	/// mode and when coming back from arenas.
	/// </summary>
	void resetDoubleSelection(){
		p1Selected = false;
		p1Tx.SetActive (true);
		p1nBtn.SetActive (true);
		p1pBtn.SetActive (true);
		p1scroll.SetActive (true);
		p1tick.SetActive (false);

		p2Selected = false;
		p2Tx.SetActive (true);
		p2nBtn.SetActive (true);
		p2pBtn.SetActive (true);
		p2scroll.SetActive (true);
		p2tick.SetActive (false);

		doublePanel.SetActive (true);
	}

    public void hideConfirmation() {
        confirmPanel.SetActive(false);
    }

    /// <summary>
    /// Waits before the toast; the rate and like paths use 0.2 seconds, coin purchases 0.
    /// </summary>
    IEnumerator showToast(string mes, float delay) {
        yield return new WaitForSeconds(delay);
        Toast.current.Show(mes, 1.5f);
    }
    /// <summary>
    /// Chooses the unlock path by substrings of the prompt text set by the select handlers, so
    /// those prompts must keep their key words: "rate" for rating, the platform name for liking,
    /// and "Coins" plus "player" or "arena" for purchases. The rating check runs first.
    /// </summary>
    public void processConfirmation() {

        if (confirmationTx.text.Contains("rate"))
        {
            RateUs();
            StartCoroutine(showToast("Player unlocked successfully.", 0.2f));
            confirmPanel.SetActive(false);
        }
        else if (confirmationTx.text.Contains("Facebook"))
        {
            LikeUs();
            StartCoroutine(showToast("Arena unlocked successfully.", 0.2f));
            confirmPanel.SetActive(false);
        }
        else if (confirmationTx.text.Contains("Coins") && confirmationTx.text.Contains("player"))
        {
            bool purchased = purchaseItem(go1, price, goContent, sPid, true,goOverlay);
            if (purchased)
            {
                StartCoroutine(showToast("Player unlocked successfully.", 0));
                confirmPanel.SetActive(false);
                // All three player scrollers are refreshed because the bought player is a page in
                // each; the price look is cleared on every scroller currently showing that player.
                updateSelection(sContent, playerStatus);
                updateSelection(dsContent, playerStatus);
                updateSelection(ddContent, playerStatus);
                if (sPid == dsContent.GetComponent<HorizontalScrollSnap>()._currentPage) {
                    hideCoins(dsBtn, ssOverlay);
                }
                if (sPid == ddContent.GetComponent<HorizontalScrollSnap>()._currentPage)
                {
                    hideCoins(ddBtn, dsOverlay);
                }
                if (sPid == sContent.GetComponent<HorizontalScrollSnap>()._currentPage) {
                    hideCoins(sBtn, sOverlay);
                }
            
            }
            else {
                StartCoroutine(showToast("Not enough coins.", 0));
            }
        }
        else if (confirmationTx.text.Contains("Coins") && confirmationTx.text.Contains("arena"))
        {
            // Arena purchase uses the arenaId last set by arenaPageChanged rather than the shared
            // pending fields.
            bool purchased = purchaseItem(arBtn, GlobalValues.arenasPrice[GlobalValues.arenaId], arContent, GlobalValues.arenaId, false,arOverlay);
            if (purchased)
            {
                StartCoroutine(showToast("Arena unlocked successfully.", 0));
                confirmPanel.SetActive(false);
            }
            else {
                StartCoroutine(showToast("Not enough coins.", 0));
            }
        }
    }
}
