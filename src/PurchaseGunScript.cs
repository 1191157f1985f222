/*
 * Runs the gun store panel. setGunData loads the prices and the stored gold into fields and marks
 * guns that are already owned on their buttons, and every purchase method relies on it having run
 * first. Knife, bubble and grenade buttons show ownership by sprite id 4, while pistol and shot
 * gun buttons show it by a child label reading "USE". Tapping an unowned gun buys it when the kept
 * cash covers the price; otherwise it opens DialogPanel. Tapping an owned gun equips it on
 * PlayerScript, swaps the selected and fire sprites and closes the store through HidePanels. Fuel
 * is checked before play and can be refilled for 10 gold.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/* * * * * * * * * * *
 * this is the gun store script
 * used in the store scene of the game
 * * * * * * * * * * * */

public class PurchaseGunScript : MonoBehaviour
{
    public GameObject Panel;
    public GameObject PurchaseEnergyDialog;
    public TextMesh totalCashText;
        public tk2dTextMesh knifeGunPrice;
        public tk2dTextMesh bubbleGunPrice;
        public TextMesh pistolGunPrice;
        public tk2dTextMesh gernadeGunPrice;
        public TextMesh shotGunPrice;
        /// <summary>
        /// Shows the pistol's remaining bullets when the pistol is equipped.
        /// </summary>
        public GameObject txtBullets;
        public TextMesh knifeGunCount;
        public TextMesh bubbleGunCount;
        public TextMesh pistolGunCount;
        public TextMesh gernadeGunCount;
        public TextMesh shotGunCount;
    public GameObject DialogPanel;
    public GameObject NextButton;
        /// <summary>
        /// The sprites and child labels of these buttons double as ownership markers for the
        /// purchase methods, so changing those sprite ids or label texts changes which branch a tap
        /// takes.
        /// </summary>
        public GameObject knifeGunButton;
        public GameObject bubbleGunButton;
        public GameObject pistolGunButton;
        public GameObject gernadeGunButton;
        public GameObject shotGunButton;

    /// <summary>
    /// Found by tag in Start and again in setGunData; equipping a gun writes its gunType here.
    /// </summary>
    PlayerControlScript PlayerScript;
    /// <summary>
    /// Indexed by gun in the code here: 0 knife, 1 bubble, 2 pistol, 4 shot gun. It stays null
    /// until setGunData runs, so a purchase before that throws.
    /// </summary>
    int[] GunsPrice;
    /// <summary>
    /// Copy of the stored gold taken in setGunData. Price checks read this copy, and each purchase
    /// or energy refill lowers it together with the stored gold.
    /// </summary>
    int totalCash = 0;
    /// <summary>
    /// Sprite that shows the equipped gun; each equip sets a different sprite id on it.
    /// </summary>
    public GameObject SelectedGun;
    private void Start()
    {
        // Throws if no object carries the "PlayerScript" tag, because GetComponent is called on
        // the lookup result.
        PlayerScript = GameObject.FindGameObjectWithTag("PlayerScript").GetComponent<PlayerControlScript>();
    }

    private void Awake()
    {
       

    }

    /**
     *  this method is to set all the gun details from preference,
     *  all the methods in this class uses there value in this 
     *  method.
     */
    public void setGunData()
    {
        Debug.Log("in upgrae");
        PlayerScript = GameObject.FindGameObjectWithTag("PlayerScript").GetComponent<PlayerControlScript>();
        GunsPrice = Constant.GunsPrice;
        totalCash = PreferenceManager.GetGameGold();
        // Only the pistol and shot gun prices are written to labels here; the other price labels
        // keep what the scene gives them.
        pistolGunPrice.text = GunsPrice[2].ToString();
        shotGunPrice.text = GunsPrice[4].ToString();
        // Records the pistol as purchased on every call, before any of the ownership checks below.
        PreferenceManager.setPurchasedGunItem(Constant.Guns.Pistol);

		// A purchased gun reads back as its own enum name; an owned shot gun then gets the visible
		// "USE" label and sprite 7.
		if(PreferenceManager.getPurchasedGunItem(Constant.Guns.ShotGun).Equals(Constant.Guns.ShotGun.ToString()))
		{
			shotGunButton.transform.GetChild(0).gameObject.SetActive(true);
			shotGunButton.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "USE";
			
			shotGunButton.transform.GetComponent<tk2dSprite>().SetSprite(7);
		}
		
                // Sprite id 4 is the owned marker that purchaseKnifeGun checks to choose between
                // buying and equipping.
                if (PreferenceManager.getPurchasedGunItem(Constant.Guns.KnifeGun).Equals(Constant.Guns.KnifeGun.ToString()))
                {
                        knifeGunButton.transform.GetComponent<tk2dSprite>().spriteId = 4;
                }
                if (PreferenceManager.getPurchasedGunItem(Constant.Guns.BubbleGun).Equals(Constant.Guns.BubbleGun.ToString()))
                {
                        bubbleGunButton.transform.GetComponent<tk2dSprite>().spriteId = 4;
                }
                if (PreferenceManager.getPurchasedGunItem(Constant.Guns.Pistol).Equals(Constant.Guns.Pistol.ToString()))
                {
                    
                        pistolGunButton.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "USE";
                        pistolGunButton.transform.GetChild(0).gameObject.SetActive(true);
						pistolGunButton.transform.GetComponent<tk2dSprite>().SetSprite(7);
                }
                if (PreferenceManager.getPurchasedGunItem(Constant.Guns.Gernade).Equals(Constant.Guns.Gernade.ToString()))
                {
                        gernadeGunButton.transform.GetComponent<tk2dSprite>().spriteId = 4;
                }
    }

    /// <summary>
    /// Jumps the panel 740 units right, then tweens it back over 0.5 s so it slides in. For a panel
    /// at x 0, it jumps to 740 and returns to 0.
    /// </summary>
    IEnumerator startAnimation()
    {
        // startAnimation
        Panel.transform.localPosition = new Vector3(Panel.transform.localPosition.x + 740, Panel.transform.localPosition.y, Panel.transform.localPosition.z);
        iTween.MoveTo(Panel, new Vector3(Panel.transform.localPosition.x - 740, Panel.transform.localPosition.y, Panel.transform.localPosition.z), 0.5f);
        yield return new WaitForSeconds(0.5f);
    }
    /// <summary>
    /// Unpauses, records the store as the current scene and reloads it.
    /// </summary>
    public void DialogYesBtnAction()
    {
        Constant.Current_Scene = Constant.Scenes.Store;
        Constant.isGamePaused = false;
        Application.LoadLevel(Constant.SceneNames.Store);
    }

    /// <summary>
    /// Spends fuel and hands over to gameplay only when some fuel is left; otherwise it opens the
    /// buy-energy dialog.
    /// </summary>
    public void nextbuttonPressed()
    {
        
        if (checkIfEnergyEnough())
        {
            FuelManager.UseFuel();
            
            Constant.fromStoreToGamePlay = true;
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
        }
        else
        {
            PurchaseEnergyDialog.SetActive(true);
        }
        
    }
    /// <summary>
    /// A refill costs 10 gold. With 25 gold the player ends with 15 gold and full fuel (1.0). With
    /// 9 gold the not-enough-gold dialog opens and the energy dialog stays up.
    /// </summary>
    public void PurchaseEnergyDialogYesBtnAction()
    {
        
        if (PreferenceManager.GetGameGold() >= 10)
        {
            PreferenceManager.addGameGold(-10);
            // Keeps the store's cash copy in step with the stored gold.
            totalCash = totalCash - 10;
            PreferenceManager.setFuelValue(1.0f);
            FuelManager.FillFuel();
            PurchaseEnergyDialog.SetActive(false);
            GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
        }
        else {
            DialogPanel.SetActive(true);
        }

    }
    public void PurchaseEnergyDialogNoBtnAction()
    {
        PurchaseEnergyDialog.SetActive(false);
    }
    /// <summary>
    /// Fuel of 0 or below counts as empty, so 0 gives false and 0.2 gives true.
    /// </summary>
    public bool checkIfEnergyEnough()
    {
        
        if (PreferenceManager.getFuelValue() <= 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Closes the not-enough-gold dialog and unpauses.
    /// </summary>
    public void DialogNoBtnAction()
    {
        Constant.isGamePaused = false;
        DialogPanel.SetActive(false);
    }

        /// <summary>
        /// Sprite id 4 means owned, and a tap then equips the knife. Otherwise the knife is bought
        /// when GunsPrice[0] fits in totalCash; a price of 300 against 500 cash leaves 200.
        /// </summary>
        private void purchaseKnifeGun()
        {
                if (knifeGunButton.transform.GetComponent<tk2dSprite>().spriteId != 4)
                {
                        if (GunsPrice[0] <= totalCash)
                        {
                                purchaseGunAndUpdateText(0, Constant.Guns.KnifeGun);
                                // Marks the knife owned at once, so the next tap on this button
                                // equips it.
                                knifeGunButton.transform.GetComponent<tk2dSprite>().spriteId = 4;
                        }
                        else
                        {
                                DialogPanel.SetActive(true);
                        }
                }
                else
                {
                        PlayerScript.gunType = Constant.Guns.KnifeGun;
						SelectedGun.GetComponent<tk2dSprite>().SetSprite (15);
                        GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(32);
                        HidePanels();
                }
        }
        /// <summary>
        /// Same buy-or-equip rule as the knife, using price index 1; after a purchase it also
        /// writes the stored purchase value into bubbleGunCount.
        /// </summary>
        private void purchaseBubbleGun()
        {
       
                Debug.Log(bubbleGunButton.transform.GetComponent<tk2dSprite>().spriteId);
                if (bubbleGunButton.transform.GetComponent<tk2dSprite>().spriteId != 4)
                {
                        if (GunsPrice[1] <= totalCash)
                        {
                                purchaseGunAndUpdateText(1, Constant.Guns.BubbleGun);
                                bubbleGunCount.text = PreferenceManager.getPurchasedGunItem(Constant.Guns.BubbleGun);
                                bubbleGunButton.transform.GetComponent<tk2dSprite>().spriteId = 4;
                        }
                        else
                        {
                                DialogPanel.SetActive(true);
                        }
                }
                else
                {
                
 			SelectedGun.GetComponent<tk2dSprite>().SetSprite(8);
                        PlayerScript.gunType = Constant.Guns.BubbleGun;
                        GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(28);
                        HidePanels();
                }
        }
        /// <summary>
        /// Ownership here is the child label text "USE" rather than a sprite id; both branches end
        /// by repositioning the player's laser.
        /// </summary>
        private void pistolGun()
        {
        
                Constant.isGamePaused = false;
                if (!pistolGunButton.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text.Equals("USE"))
                {
                        pistolGunButton.transform.GetComponent<tk2dSprite>().spriteId = 7;
                    purchaseGunAndUpdateText(2, Constant.Guns.Pistol);
                        pistolGunCount.text = PreferenceManager.getPurchasedGunItem(Constant.Guns.Pistol);
                        pistolGunButton.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "USE";
                        pistolGunButton.transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {

                        SelectedGun.GetComponent<tk2dSprite>().SetSprite(3);
                        PlayerScript.gunType = Constant.Guns.Pistol;
                        GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(29);

                        // Remaining bullets are maxBullets minus counterBullet, so with 12 bullets
                        // and 5 used it shows 7.
                        txtBullets.GetComponent<TextMesh>().text = (PlayerScript.GetComponent<Pistol>().maxBullets - PlayerScript.GetComponent<Pistol>().counterBullet).ToString();
                        GameObject.Find("HUD").GetComponent<HUDScript>().updateRefillBulletsData(Constant.Guns.Pistol);
                        HidePanels();
                }
                PlayerScript.setLaserePosition();
        }
        /// <summary>
        /// Like pistolGun, ownership is the "USE" label. Buying first checks GunsPrice[4] against
        /// totalCash and opens DialogPanel when the cash is short.
        /// </summary>
        private void shotGun()
        {
        
                if (!shotGunButton.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text.Equals("USE"))
                {
                        if (GunsPrice[4] <= totalCash)
                        {
                                purchaseGunAndUpdateText(4, Constant.Guns.ShotGun);
                                shotGunButton.transform.GetComponent<tk2dSprite>().spriteId = 7;
                                shotGunButton.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = "USE";
                                shotGunButton.transform.GetChild(0).gameObject.SetActive(true);
                                Constant.isGamePaused = false;
                        }
                        else
                        {
                                DialogPanel.SetActive(true);
                        }
                }
                else
                {
                		PlayerScript.gunType = Constant.Guns.ShotGun;
                        GameObject.Find("HUD").GetComponent<HUDScript>().updateRefillBulletsData(Constant.Guns.ShotGun);
			SelectedGun.GetComponent<tk2dSprite>().SetSprite(10);
                        GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().SetSprite(31);
                        Constant.isGamePaused = false;
                        HidePanels();


                }
                PlayerScript.setLaserePosition();
        }

	/// <summary>
	/// Lowers both the local cash and the stored gold by GunsPrice[i], refreshes the top bar,
	/// records the gun and requests both purchase achievements on every buy. For example, i 4 with
	/// a price of 800 and 1000 cash leaves 200.
	/// </summary>
	private void purchaseGunAndUpdateText(int i, Constant.Guns gun)
	{
            totalCash = totalCash -  GunsPrice[i];
            PreferenceManager.addGameGold(-GunsPrice[i]);
        GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
            PreferenceManager.setPurchasedGunItem(gun);
        AchievementController.UnlockAchievement(AchievementController.FIRST_GUN_BOUGHT);
        AchievementController.UnlockAchievement(AchievementController.ALL_GUN_BOUGHT);
    }

    /// <summary>
    /// Leaves the store for the level select scene.
    /// </summary>
    private void BackButtonPressed()
    {
       
        Application.LoadLevel(Constant.SceneNames.Level_Select);
    }
    /// <summary>
    /// Closes the store. It hides the top banner when one is loaded, shows the bottom banner when
    /// it is not flagged as loaded, then lets the HUD handle it as a back press during level play.
    /// </summary>
    private void HidePanels()
    {
        
        if (AdManager.isTopBannerLoaded && AdManager.bannerView != null)
        {
            AdManager.HideAdmobBanner(AdManager.bannerView);
        }
        if (!AdManager.isBottomBannerLoaded)
        {
            AdManager.ShowAdmobBanner(AdManager.bannerViewAtBottom);
        }

        GameObject.Find("HUD").GetComponent<HUDScript>().BackPressedInLevelPlay();

    }

}
