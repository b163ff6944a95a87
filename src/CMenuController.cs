/*
 * Runs the menu scene. It gathers controllers from the Scripts object, loads saved data, opens the
 * starting window and can jump to another window named by the static scene field, which survives
 * scene loads so the play scene can choose where the menu reopens. Every window change goes
 * through fSwitchScene, which blocks moves while the tutorial is unfinished, and then
 * fWindowSwitcher, which opens the window, moves the banner and may start the tutorial or show a
 * fullscreen ad.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CMenuController : MonoBehaviour
{
    public GameWindow curentWindow;
    public List<GameWindow> mlGameWindow = new List<GameWindow>();
    public static int scene = 0;
    public GameObject premiumShop;
    public GameObject otherShop;
    
    public RectTransform settingsPanel;
    public RectTransform msSettings;
    public CDressingRoomController MCDressingRoomController;
    public C_SaveData mcSaveData;
    CLearn mcLearn;
    CSHop mcShop;
    public GameObject purchaise;

    private void Awake()
    {
        MCDressingRoomController = GameObject.Find("Scripts").GetComponent<CDressingRoomController>();
        mcSaveData = GameObject.Find("Scripts").GetComponent<C_SaveData>();
        mcShop = GameObject.Find("Scripts").GetComponent<CSHop>();
        mcSaveData.LoadData();
        mcLearn = GameObject.Find("Scripts").GetComponent<CLearn>();
        // The tutorial flag is true while the saved learning key is 0.
        CDataMenu.isLearn = CDataMenu.f_GetKey(CDataMenu.k_learning) == 0;
    }

    void Start()
    {
        AppConfig();
        curentWindow.fOpen(null);
        ManagerGoogle.Instance.ShowSmallBanner();
        // Deck leaves the default window open; any other value was set by the play scene to return
        // to a specific window.
        if(scene != (int)WindowType.Deck)
        {
            fSwitchScene(scene);
        }

        ManagerGoogle.Instance.purchase_btn = GameObject.Find("noAds");
        ManagerGoogle.Instance.Init();
        // On first start the star key is set to 1 and only the language is set up; later starts
        // reload and apply saved data first.
        if (mcSaveData.IsFirstStart)
        {
            CDataMenu.f_SetKey(CDataMenu.k_star, 1);
            GetComponent<CLang>().FStart();
            mcSaveData.IsFirstStart = false;
        }
        else
        {
            mcSaveData.LoadData();
            mcSaveData.InitLoadData();
            GetComponent<CLang>().FStart();
        }
        MCDressingRoomController.FStart();
        MCDressingRoomController.InitGarderob();
        mcShop.InitShop();
    }

    public void RestorePurchaise()
    {
        UnityServises.Purchaser.Instance.RestorePurchases();
    }

    void fWindowSwitcher(int windowtype)
    {
        Sound.Instance.FPlaySound("play");
		// First throws if no window has the requested type. fOpen receives the old window and
		// returns the one that becomes current.
		curentWindow = mlGameWindow.First(window => (int)window.windowType == windowtype).fOpen(curentWindow);
        if(curentWindow.windowType == WindowType.Garderob)
        {
            ManagerGoogle.Instance.RepositionBanner(AdmobAd.AdLayout.Top_Centered);          
        }

        if (!C_SaveData.instance.IsLearnt && curentWindow.windowType == WindowType.Garderob)
        {
            print("Start Learn");
            mcLearn.FNextLearn();
        }

        if (curentWindow.windowType == WindowType.Deck)
        {
            // Entering the Deck restarts the animation on the window's view and moves the banner
            // to the bottom, the opposite of the wardrobe.
            curentWindow.view.GetComponent<PlayerMenuAnimation>().InitAnimationPlay();
            ManagerGoogle.Instance.RepositionBanner(AdmobAd.AdLayout.Bottom_Centered);
        }

        // Every switch except to the Shop shows a fullscreen ad, including the one Start makes
        // when scene is not Deck.
        if (windowtype != (int)WindowType.Shop)
        {
            ManagerGoogle.Instance.ShowFullscreenBanner();
        }
	}

	public void fSwitchScene(int indexScene)
    {
        print(CLearn.Instance.learnStep);
        // While the tutorial is unfinished, leaving the wardrobe is blocked except at step 1, and
        // going to the Deck from the wardrobe is always blocked.
        if (CLearn.Instance.learnStep != 1 && !C_SaveData.instance.IsLearnt && curentWindow.windowType == WindowType.Garderob ) { return; }
        else if (curentWindow.windowType == WindowType.Garderob && !C_SaveData.instance.IsLearnt && indexScene == (int)WindowType.Deck) { return; }

        fWindowSwitcher(indexScene);
    }

    public void fCloseShop()
    {
        // During the tutorial the shop can only be closed at step 3. At that step the Dress panel
        // slides to y 720 over 1 s and the next step begins when it stops, while the shop itself
        // closes at once below.
        if (!C_SaveData.instance.IsLearnt && mcLearn.learnStep != 3) { return; }
        else if (!C_SaveData.instance.IsLearnt && mcLearn.learnStep == 3)
        {
            Transform dress = curentWindow.ui.transform.Find("Garderob").transform.Find("GarderobContent").transform.Find("Dress");

            dress.GetComponent<RectTransform>().DOAnchorPosY(720, 1).SetEase(Ease.Linear).OnComplete(()=> {
                mcLearn.FNextLearn();
            });
        }

        Sound.Instance.FPlaySound("tap");
        // Data is saved on every allowed close, before the shop window is closed.
        mcSaveData.SaveDataProperties();
        mlGameWindow.First(window => window.windowType == WindowType.Shop).fClose();
    }
    #region Button Methods
    public void fRate()
    {
        Sound.Instance.FPlaySound("tap");
        Application.OpenURL("market://details?id=com.example.muddypuddy");
    }

    
	public void fOtherGames()
    {
        Sound.Instance.FPlaySound("tap");
    }
    
    public void fFaceBook()
    {
        Sound.Instance.FPlaySound("tap");
    }

    public void fLangSwitch()
    {
        Sound.Instance.FPlaySound("tap");
    }
    #endregion

    public void FOpenShopCatalog(int index)
    {
        Sound.Instance.FPlaySound("tap");
        // Index 0 opens the premium catalog and 1 the other one. The premium one stays shut during
        // the tutorial, and other indexes only play the tap sound.
        if (!C_SaveData.instance.IsLearnt && index == 0) { return; }
        if (index == 0)
        {
            premiumShop.SetActive(true);
            otherShop.SetActive(false);
        }
        if(index == 1)
        {
            premiumShop.SetActive(false);
            otherShop.SetActive(true);
        }
    }

    /// <summary>
    /// Keeps the app running in the background and the screen awake; the engine keeps neither
    /// across launches, so it is set on every start.
    /// </summary>
    void AppConfig()
    {
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
