// The game's three scenes as the engine loads them: the objects that the scripts find by name or by field,
// with plain data. The art is blank: sprites and sounds are the placeholder files of src/Resources.
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds the three scene builders that Program registers under indexes 0, 1 and 2. The class has to
/// be static because Add&lt;T&gt; is an extension method.
/// </summary>
static class Scenes
{
    static readonly string[] PartNames = { "Hair", "Dress", "BootLeft", "BootRight" };

    /// <summary>
    /// Places the object at x, y relative to its parent, or in the world when it has none, with z
    /// always 0. SetActive comes last, so an inactive object is still parented and placed.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x, float y, bool active = true, bool ui = false)
    {
        // The RectTransform must be given when the object is made, because Rect later casts the
        // transform to it. Rect on an object made with ui false would throw an
        // InvalidCastException.
        var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static GameObject UI(string name, GameObject parent, float x = 0, float y = 0, bool active = true) => Obj(name, parent, x, y, active, true);
    static RectTransform Rect(GameObject go) => (RectTransform)go.transform;
    /// <summary>
    /// Paths are under sound/, so Clip("laugh") loads sound/laugh from Resources.
    /// </summary>
    static AudioClip Clip(string name) => Resources.Load<AudioClip>("sound/" + name);

    /// <summary>
    /// An extension method that returns the new component. A call can keep it or chain on through
    /// its gameObject, as the JumpArea line does. set runs on the component just added.
    /// </summary>
    static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
    {
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>"voise" and "Scripts" with the scripts that every scene has; the canvas is scaled to world units.</summary>
    static GameObject Common(out GameObject canvas)
    {
        Obj("voise", null, 0, 0).Add<AudioSource>();
        canvas = UI("Canvas", null);
        // At this scale a UI child's local units are hundredths of world units: a button at 500,
        // 300 under the canvas sits at 5, 3 in the world.
        canvas.transform.localScale = Vector3.one * 0.01f;
        GameObject scripts = Obj("Scripts", null, 0, 0);
        scripts.Add<Sound>();
        scripts.Add<Randomizer>();
        scripts.Add<SortingLayerSettings>();
        return scripts;
    }

    /// <summary>A part of the raccoon with a child for every clothes name.</summary>
    static GameObject Part(string name, GameObject player)
    {
        GameObject part = Obj(name, player, 0, 0);
        // The children are named 0 to 5. This covers the dress names the menu uses: 0 and 1 for
        // each dress type, and 2 to 5 for the shop packs.
        for (int i = 0; i < 6; i++) Obj(i.ToString(), part, 0, 0).Add<SpriteRenderer>();
        return part;
    }

    /// <summary>Ten hidden mud spots, one for each hit that fills the gauge.</summary>
    static GameObject[] MudSpots(string name, GameObject parent)
        => Enumerable.Range(0, 10).Select(i => Obj(name + i, parent, 0, 0).Add<SpriteRenderer>(r => r.enabled = false).gameObject).ToArray();

    static void ShopItem(CDataMenu data, GameObject parent, string pack, int price)
    {
        // Both the name suffix and the x offset read the child count before the item is added. So
        // the first item under StarDress is StarDressItem0 at x 0, and the second is
        // StarDressItem1 at x 200.
        GameObject item = UI(parent.name + "Item" + parent.transform.childCount, parent, 200 * parent.transform.childCount, 0);
        GameObject button = UI("Button", item, 0, -100);
        UI("price", button).Add<Text>();
        // The Bought marker starts inactive, at the button's place.
        CShopItem shopItem = item.Add<CShopItem>(s => { s.button = button; s.isBuyImage = UI("Bought", item, 0, -100, false); s.price = price; });
        // The pack name is what Purchaser registers as a product id and compares in
        // ProcessPurchase.
        data.MlShopItemStance.Add(new ShopItem { McCShopItem = shopItem, itemStance = new ShopItemStance { name = pack } });
    }

    /// <summary>
    /// Scene 0, the menu: ad and purchase services, the skeleton raccoon, the Deck, Garderob and
    /// Shop windows, and the scripts on Scripts that wire them together.
    /// </summary>
    public static void Menu()
    {
        GameObject scripts = Common(out GameObject canvas);
        GameObject ads = Obj("AdmobManager", null, 0, 0);
        ads.Add<AdmobManager>(a => a.BannerAdPosition = AdmobAd.AdLayout.Bottom_Centered);
        ads.Add<ManagerGoogle>();
        Obj("Purchaser", null, 0, 0).Add<UnityServises.Purchaser>();
        Obj("AdroutTracking", null, 0, 0).Add<AdroutTracking>();

        GameObject player = Obj("Player", null, 0, -1);
        // Three animations, with durations in seconds: idle 1, happy 1 and wash 2.
        SkeletonAnimation skeleton = player.Add<SkeletonAnimation>(s => s.SkeletonDataAsset.data.animations.AddRange(
            new[] { ("idle", 1f), ("happy", 1f), ("wash", 2f) }.Select(a => new Spine.Animation { name = a.Item1, duration = a.Item2 })));
        // Twenty-three sprites, cross0 to cross22. RaccoonAttachScript indexes this array with
        // values of DressingAppModel.clothesCrossDictionary, so a value of 23 or more would be out
        // of range.
        player.Add<RaccoonAttachScript>(r => r.clothesSprites = Enumerable.Range(0, 23).Select(i => new Sprite("cross" + i)).ToArray());
        player.Add<RaccoonJumpMenu>();
        player.Add<BoxCollider>(b => b.size = new Vector3(2, 3, 1));
        // These four parts later go to CDressingRoomController as Player.
        GameObject[] parts = PartNames.Select(p => Part(p, player)).ToArray();

        // Deck's view and UI start active and the other windows start inactive, which matches
        // curentWindow being set to the Deck window at the end.
        GameObject deckView = UI("DeckView", canvas), deckUI = UI("DeckUI", canvas);
        deckView.Add<PlayerMenuAnimation>(p => p.raccoon = skeleton);
        GameObject garderobView = UI("GarderobView", canvas, 0, 0, false), garderobUI = UI("GarderobUI", canvas, 0, 0, false);
        GameObject door = UI("Door", canvas);
        door.Add<CDoor>(d => d.rectTransform = Rect(door));
        garderobView.Add<CActionScript>(a => a.sendMessage = new SendMesageObject { target = door, methodName = "fOpenDoor" });
        // This Dress sits at Garderob/GarderobContent/Dress. The clothing part under Player is
        // also named Dress, so a path tells the two apart.
        UI("Dress", UI("GarderobContent", UI("Garderob", garderobUI)));
        GameObject shopButton = UI("ShopButton", garderobUI, 500, 300), playButton = UI("PlayButton", garderobUI, 500, -300);
        GameObject dressTip = UI("DressTip", garderobUI, -200, 0);
        GameObject scroll = UI("ScrollPanel", garderobUI, -200, 0);
        scroll.Add<BoxCollider>(b => b.size = new Vector3(400, 600, 1));
        // The column order must follow DressType, because each column's index is cast to DressType
        // for the garderob places below. All three columns start hidden.
        RectTransform[] columns = new[] { "HairColumn", "DressColumn", "BootsColumn" }.Select(n => Rect(UI(n, scroll, 0, 0, false))).ToArray();
        scroll.Add<CGarderob>(g => { g.GOToDrag = columns[0]; g.GOPanels = columns; });

        GameObject shopView = UI("ShopView", canvas, 0, 0, false), shopUI = UI("ShopUI", canvas, 0, 0, false);
        GameObject starDress = UI("StarDress", shopUI), premiumDress = UI("PremiumDress", shopUI, 0, 0, false);
        GameObject closeShop = UI("CloseShop", shopUI, 500, 300);
        CDataMenu data = scripts.Add<CDataMenu>();
        // Adds two models for each DressType value, named 0 and 1, each built with false.
        foreach (DressType type in Enum.GetValues(typeof(DressType)))
            data.MlDressModels.AddRange(new[] { new DressModel(type, false, "0"), new DressModel(type, false, "1") });
        // The star items cost 1 and 5 and carry packs 2 and 3. The premium items cost 0, carry
        // packs 4 and 5, and their parent starts hidden.
        ShopItem(data, starDress, "2", 1);
        ShopItem(data, starDress, "3", 5);
        ShopItem(data, premiumDress, "4", 0);
        ShopItem(data, premiumDress, "5", 0);

        // The GarderobItem that Engine.Prefab returns gets the Image and CGarderobItem and becomes
        // garderobItem below.
        GameObject item = Engine.Prefab(UI("GarderobItem", null));
        item.Add<Image>();
        item.Add<CGarderobItem>();
        // This one Text serves both as msStar of CDressingRoomController and as MsText of CSHop.
        Text starText = UI("StarText", canvas, -500, 300).Add<Text>();
        UI("noAds", canvas, -500, 200).Add<NoAdsDisable>();
        scripts.Add<C_SaveData>();
        scripts.Add<CDressingRoomController>(d =>
        {
            d.openItems = columns.Select(c => c.gameObject).ToArray();
            d.MlGarderobPlaces = columns.Select((c, i) => new GarderobPlace { type = (DressType)i, mParentTransform = c }).ToList();
            d.garderobItem = item;
            d.mStepY = -240;
            d.ScrollPanel = scroll;
            d.msStar = starText;
            d.Player = parts;
        });
        scripts.Add<CLearn>(l =>
        {
            l.msFinger = Rect(UI("Finger", canvas, 0, 0, false));
            // The steps, in order, are: shop button, the Button of StarDressItem0 (the first child
            // of StarDress), close shop, dress tip, play button. index is the place in this list,
            // 0 to 4.
            l.MlLearnSteps = new[] { shopButton, starDress.transform.GetChild(0).Find("Button").gameObject, closeShop, dressTip, playButton }
                .Select((g, i) => new LearnStep { pos = Rect(g), index = i }).ToList();
        });
        scripts.Add<CSHop>(s => s.MsText = starText);
        // Flags in the order English, then Russian.
        scripts.Add<CLang>(l => { l.msLangImage = UI("LangFlag", canvas, 500, 300).Add<Image>(); l.langFlag = new[] { new Sprite("flagEng"), new Sprite("flagRus") }; });
        scripts.Add<DressingAppModel>();
        var windows = new List<GameWindow>
        {
            new GameWindow { windowType = WindowType.Deck, view = deckView, ui = deckUI },
            new GameWindow { windowType = WindowType.Garderob, view = garderobView, ui = garderobUI },
            new GameWindow { windowType = WindowType.Shop, view = shopView, ui = shopUI },
        };
        // The premium shop starts hidden and the star shop shown.
        scripts.Add<CMenuController>(m => { m.mlGameWindow = windows; m.curentWindow = windows[0]; m.premiumShop = premiumDress; m.otherShop = starDress; });
    }

    /// <summary>
    /// Scene 1, the run: a sprite raccoon with mud spots and a gauge, the lane generator and mover
    /// with their templates, the game-over panel and the pause panel.
    /// </summary>
    public static void Run()
    {
        GameObject scripts = Common(out GameObject canvas);
        GameObject player = Obj("Player", null, -4, -2);
        player.Add<SpriteRenderer>();
        player.Add<Animator>();
        player.Add<ObjectSortingLayer>();
        // A hidden smile half a unit above the player, which CRacoon.SmileOn shows for a second.
        player.Add<CRacoon>(r => r.smile = Obj("Smile", player, 0, 0.5f, false));
        // A second set of the four parts, this one for PlayerCrossWear.
        player.Add<PlayerCrossWear>(p => p.BodyParts = PartNames.Select(n => Part(n, player)).ToArray());
        GameObject body = Obj("Body", player, 0, 0);
        body.Add<SkinnedMeshRenderer>();
        body.Add<Layer>();
        GameObject[] spots = MudSpots("Spot", player);
        Image gauge = UI("Gauge", canvas, 0, 300).Add<Image>(i => i.fillAmount = 0);
        CMuddy muddy = player.Add<CMuddy>(m => { m.Spots = spots; m.msImage = gauge; });
        // A 12.8 by 7.2 collider at the origin. .gameObject leads back from CJump to its object so
        // the collider can be added.
        Obj("JumpArea", null, 0, 0).Add<CJump>().gameObject.Add<BoxCollider>(b => b.size = new Vector3(12.8f, 7.2f, 1));

        GameObject piece = Engine.Prefab(Obj("Piece", null, 0, 0));
        piece.Add<SpriteRenderer>();
        // End sits 2 units right of the piece's origin and becomes its endPoint. So a piece placed
        // at x -7 ends at -5, where the next piece starts.
        piece.Add<CPlayGroundElement>(p => p.final = Obj("End", piece, 2, 0).transform);
        GameObject puddle = Engine.Prefab(Obj("Puddle", null, 0, 0));
        puddle.Add<SpriteRenderer>();
        puddle.Add<ParticleRenderer>();
        puddle.Add<CSOrtingLayer>();
        GameObject ground = Obj("Ground", null, 0, -3);
        scripts.Add<CGanarateLane>(g =>
        {
            g.MlGroundElements.Add(new PlayGroundElement { prefab = piece, endPoint = piece.GetComponent<CPlayGroundElement>().final, priority = 1 });
            g.msPlayGroundTransform = ground.transform;
            // The right edge is at x 6.4. CPlayGroundMove drops items once they pass left of -8.
            g.msScreenRight = Obj("ScreenRight", null, 6.4f, 0).transform;
            g.msMuddle = new PlayGroundElement { prefab = puddle };
            g.msMuddleLine = Obj("MuddleLine", null, 0, -2.5f).transform;
            g.curentLastPos = Obj("LaneStart", null, -7, -3).transform;
        });
        // CPlayGroundMove finds CPlayGroundController and CGanarateLane with GetComponent on its
        // own object, so all three sit on Scripts.
        scripts.Add<CPlayGroundMove>(m => m.player = player);

        GameObject gameOver = UI("GameOver", canvas, 0, 0, false);
        gameOver.Add<CGameOver>(g =>
        {
            g.raccoon = player;
            g.racoonJumpPos = new Transform[0];
            g.buttonImage = UI("Next", gameOver, 0, -200, false).Add<Image>();
            g.buttonImage.transform.localScale = Vector3.zero;
            // The stars are hidden, at x -150, 0 and 150 (150 * i - 150 for i = 0, 1, 2). The
            // StarMove copies use the same x at y 0.
            g.star = Enumerable.Range(0, 3).Select(i => UI("Star" + i, gameOver, 150 * i - 150, 100, false)).ToArray();
            g.starMove = Enumerable.Range(0, 3).Select(i => UI("StarMove" + i, gameOver, 150 * i - 150, 0, false)).ToArray();
            g.transformStarDest = Rect(UI("StarDest", gameOver, -500, 300));
            g.mcMuddy = muddy;
            g.butImageNext = new[] { new Sprite("nextWardrobe"), new Sprite("nextBathroom") };
        });
        // Another ten hidden spots, Muddy0 to Muddy9, under GameOver.
        gameOver.Add<GameOverMuddyInit>(g => g.Muddies = MudSpots("Muddy", gameOver));
        scripts.Add<CPlayGroundController>(c => { c.msStarCount = UI("StarCount", canvas, -500, 300).Add<Text>(); c.gameOverPanel = gameOver; });

        GameObject panel = UI("PausePanel", canvas);
        // A y scale of 0 flattens the panel at start. Its play and back buttons start at scale
        // zero as well.
        panel.transform.localScale = new Vector3(1, 0, 1);
        scripts.Add<CPause>(p =>
        {
            p.panel = Rect(panel);
            p.play = UI("PlayButton", panel, -100, 0);
            p.back = UI("BackButton", panel, 100, 0);
            p.play.Add<Image>();
            p.back.Add<Image>();
            p.play.transform.localScale = p.back.transform.localScale = Vector3.zero;
            p.Pause = UI("PauseButton", canvas, 500, 300).Add<Image>();
        });
    }

    /// <summary>
    /// Scene 2, the bathroom: the raccoon with five mud patches, the brush, the bubble template,
    /// and the wash brush driven by pointer events.
    /// </summary>
    public static void Bathroom()
    {
        GameObject scripts = Common(out GameObject canvas);
        GameObject player = Obj("Player", null, 0, 0);
        player.Add<SpriteRenderer>();
        player.Add<Animator>();
        player.Add<BoxCollider2D>(b => b.size = new Vector2(3, 4));
        player.Add<BrushReaction>(b => b.laught = Obj("Laugh", null, 0, 0).Add<AudioSource>(a => a.clip = Clip("laugh")));
        // Five x, y offsets from Player; row 3 puts Mud3 at -0.8, -1.
        float[,] mud = { { -0.8f, 1 }, { 0.8f, 1 }, { 0, 0 }, { -0.8f, -1 }, { 0.8f, -1 } };
        for (int i = 0; i < 5; i++)
        {
            GameObject patch = Obj("Mud" + i, player, mud[i, 0], mud[i, 1]);
            patch.Add<SpriteRenderer>();
            patch.Add<BoxCollider2D>(b => b.size = new Vector2(0.6f, 0.6f));
            patch.Add<CWashMuddy>();
        }

        GameObject brush = Obj("Brush", null, 4, -2);
        brush.Add<SpriteRenderer>();
        brush.Add<BoxCollider2D>(b => b.size = new Vector2(0.5f, 0.5f));
        brush.Add<Rigidbody2D>();
        // Foam is hidden 0.3 above the brush. Finger is hidden at 3, -3 in the world.
        brush.Add<CWash>(w => { w.pena = Obj("Foam", brush, 0, 0.3f, false); w.msFinger = Obj("Finger", null, 3, -3, false).transform; w.msEnot = player.transform; });

        GameObject particle = Engine.Prefab(Obj("BubblePop", null, 0, 0));
        particle.Add<ParticleSystem>();
        particle.Add<CParticle>();
        // The bubble template starts inactive at scale 0.4, with BubblePop as its particle.
        GameObject bubble = Engine.Prefab(Obj("Bubble", null, 0, 0, false));
        bubble.transform.localScale = Vector3.one * 0.4f;
        bubble.Add<SpriteRenderer>();
        bubble.Add<BoxCollider>();
        bubble.Add<CBubble>(b => { b.particle = particle; b.BubbleAudioClip = Clip("bubble"); });
        scripts.Add<CBathroomController>(c =>
        {
            c.bubblestart = Obj("BubbleStart", null, -4, -3).transform;
            // The play button is hidden and at scale zero.
            c.msPlay = Rect(UI("PlayButton", canvas, 500, -300, false));
            c.msPlay.localScale = Vector3.zero;
            c.bubbles = Enumerable.Range(0, 5).Select(i => new Sprite("bubble" + i)).ToArray();
            c.prefabBuble = bubble;
        });

        GameObject washPoint = Obj("WashPoint", null, 5, 2);
        // WashBrush starts on WashPoint at 5, 2. Its Animator is added inside the setter and
        // becomes ms_Animator.
        GameObject washBrush = Obj("WashBrush", null, 5, 2);
        washBrush.Add<SpriteRenderer>();
        washBrush.Add<BoxCollider>(b => b.size = new Vector3(0.5f, 0.5f, 1));
        washBrush.Add<Rigidbody>();
        C_WashBrush wash = washBrush.Add<C_WashBrush>(w => { w.ms_Animator = washBrush.Add<Animator>(); w.ms_WashPoint = washPoint.transform; w.ms_Vanna = Obj("Vanna", null, 5, 3).Add<Animator>(); });
        // Program presses an object with an EventTrigger through pointer events. These entries
        // turn those events into calls on C_WashBrush.
        washBrush.Add<EventTrigger>(t =>
        {
            t.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
            t.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Drag });
            t.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerUp });
            // Indexes 0, 1 and 2 follow the order the entries were added: PointerDown, Drag,
            // PointerUp.
            t.triggers[0].callback.AddListener(e => wash.f_ScaleUp());
            t.triggers[1].callback.AddListener(e => wash.f_Move());
            t.triggers[2].callback.AddListener(e => wash.f_PickOut(false));
        });
        for (int i = 0; i < 5; i++)
        {
            // Five dirt spots at x -5 with y 2, 1, 0, -1 and -2, each tagged dirty.
            GameObject dirt = Obj("Dirt" + i, null, -5, 2 - i);
            dirt.tag = "dirty";
            dirt.Add<SpriteRenderer>();
            dirt.Add<BoxCollider>(b => b.size = new Vector3(0.6f, 0.6f, 1));
        }
    }
}
