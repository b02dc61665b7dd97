/*
 * Builds in code what the menu scene, the game scene and the level prefab would hold: GameObjects,
 * components and the field values their scripts read, with Set reaching fields by reflection.
 * Register hands BuildMenu and BuildGame to the host, which runs one when that scene loads, and
 * stores one level asset under all forty map names. Behaviours added while a builder runs are
 * woken only after it returns, so fields set after AddComponent are ready for Awake. Objects
 * passed to Host.Prefab leave the scene and are not woken here; they serve only as templates for
 * Instantiate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the two scenes and the level prefabs as the Unity player would load them, wiring the
/// fields that the scenes' serialized data would set. The tests use these same builders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes a child AudioSource of the SoundsManager, and lstSounds keeps this order,
    /// so a position in that list is the name at the same position here.
    /// </summary>
    static readonly string[] SoundNames = { "BOX HIT", "Button 1", "Coin", "Open Gift", "OpenGift", "Scene Switch", "UnlockCharacter", "Win" };
    /// <summary>
    /// SkinCount gives 17 skin sprites, c1 to c17, and 17 shop items with IDs 0 to 16. LevelCount
    /// matches the last chapter range in BuildMenu, which ends at level 40.
    /// </summary>
    public const int SkinCount = 17, LevelCount = 40;

    /// <summary>Registers "menu" (build index 0), "Hardestgame" (1) and one level prefab as "map1" to "map40".</summary>
    public static void Register()
    {
        // Build indexes follow registration order, so menu is 0 and Hardestgame is 1; Program's
        // Report tells the two scenes apart by that index.
        Host.AddScene("menu", BuildMenu);
        Host.AddScene("Hardestgame", BuildGame);
        // The level asset is built once and the same Attacks object is stored under every key, so
        // loading map1 or map40 returns the same instance.
        Attacks level = BuildLevel();
        for (int n = 1; n <= LevelCount; n++) Host.AddResource("map" + n, level);
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        // An object made inactive here keeps itself and its children out of activeInHierarchy, so
        // the host does not wake behaviours added to them until something activates the object.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    static RectTransform Rect(string name, Transform parent, float width = 1080, float height = 1920, bool active = true)
    {
        // Passing RectTransform as a component type makes the object's transform a RectTransform,
        // which the cast needs; the default 1080 by 1920 matches the host's default screen size.
        var rect = (RectTransform)Obj(name, parent, active, typeof(RectTransform)).transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>Sets a serialized field, public or private, as the scene data would.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    /// <summary>
    /// Index i holds the sprite named "c" + (i + 1), the same names as the shop items, so a skin ID
    /// indexes this array directly; panelshop.SetScroll reads it with the stored MC value.
    /// </summary>
    static Sprite[] Skins() => Many(SkinCount, i => new Sprite("c" + (i + 1)));

    static DOTweenAnimation Tween(GameObject go, string id, DOTweenAnimationType type, Vector3 end, float duration = 0.5f)
    {
        var t = go.AddComponent<DOTweenAnimation>();
        t.id = id;
        t.animationType = type;
        t.endValueV3 = end;
        t.duration = duration;
        return t;
    }

    static Camera MainCamera()
    {
        var cam = Add<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>SoundsManager with an AudioSource per sound name and the menu and game music prefabs.</summary>
    static SoundsManager Sounds(GameObject btnMusic = null, GameObject btnSound = null)
    {
        var sounds = Add<SoundsManager>("SoundsManager");
        Set(sounds, "lstSounds", SoundNames.Select(n => Add<AudioSource>(n, sounds.transform)).ToList());
        // The two music sources loop, carry the Music tag and a Music component, and are made
        // prefabs. Their Music component is therefore not woken here; only a clone made by
        // Instantiate runs.
        Set(sounds, "lstPrefabMusics", new[] { "MusicMenu", "MusicGame" }.Select(n =>
        {
            var music = Add<AudioSource>(n);
            music.loop = true;
            music.tag = "Music";
            music.gameObject.AddComponent<Music>();
            Host.Prefab(music.gameObject);
            return music.gameObject;
        }).ToList());
        Set(sounds, "imgOn", new Sprite("on"));
        Set(sounds, "imgOff", new Sprite("off"));
        Set(sounds, "btnMusic", btnMusic);
        Set(sounds, "btnSound", btnSound);
        return sounds;
    }

    static Rate RateBox(Transform parent)
    {
        var rate = Add<Rate>("Rate", parent);
        // The rating box starts hidden, with five Image stars, star0 to star4, under it.
        rate.boxRate = Obj("boxRate", rate.transform, false);
        rate.goldStar = new Sprite("goldStar");
        rate.grayStar = new Sprite("grayStar");
        rate.lstStars = Many(5, i => Add<Image>("star" + i, rate.boxRate.transform).gameObject).ToList();
        return rate;
    }

    static Text Label<T>(string name, Transform parent = null) where T : Component
    {
        var text = Add<Text>(name, parent);
        text.gameObject.AddComponent<T>();
        return text;
    }

    public static void BuildMenu()
    {
        MainCamera();
        // The settings panel is built hidden and is reparented under the canvas further down; its
        // btnMusic and btnSound children go to the SoundsManager on the next lines.
        var settingsRoot = Rect("panelsetting", null, active: false);
        settingsRoot.gameObject.AddComponent<Settings>();
        Sounds(Add<Image>("btnMusic", settingsRoot).gameObject, Add<Image>("btnSound", settingsRoot).gameObject);
        Add<GlobalAds>("GlobalAds").isShowAds = true;
        var autoScale = Add<AutoScale>("AutoScale");

        var canvas = Rect("Canvas", null);
        var menu = canvas.gameObject.AddComponent<gamemenu>();
        canvas.gameObject.AddComponent<controllerclick>();
        settingsRoot.SetParent(canvas, false);
        menu.panelsetting = settingsRoot.gameObject;
        menu.BG_Setting = Obj("BG_Setting", canvas, false);
        menu.lstContent.Add(Rect("SafeArea", canvas).gameObject);

        var map = Rect("panelmap", canvas);
        menu.panelmap = map.gameObject;
        var snap1 = map.gameObject.AddComponent<ScrollSnap1>();
        // The chapter strip is four 1080-wide pages side by side. ScrollSnap1 moves it to
        // -startingIndex_1 times the map's width, so index 2 gives an x of -2160.
        snap1.content = Rect("Chapters", map, 4 * 1080);
        autoScale.lstContentScale.Add(snap1.content.gameObject);
        snap1.content.gameObject.AddComponent<GridLayoutGroup>();
        for (int chapter = 1; chapter <= 4; chapter++)
        {
            var button = Add<Button>("map" + chapter, snap1.content);
            menu.lst_UI_Here.Add(Obj("youarehere", button.transform));
            // Only chapter 1 starts usable. Chapters 2 to 4 get a disabled Button and an UnlockMap
            // whose _lock is a lock child. Every chapter gets a youarehere marker in lst_UI_Here,
            // in chapter order.
            if (chapter == 1) continue;
            button.enabled = false;
            button.gameObject.AddComponent<UnlockMap>()._lock = Obj("lock", button.transform);
        }

        // The four ranges cover levels 1 to 40 with no gap or overlap: 12, 14, 9 and 5 levels.
        // Each becomes a hidden panellevel1 to panellevel4 whose content spans three 1080 pages,
        // which ScrollSnap offsets by startingIndex. The panels are returned in that order and
        // assigned to panelleve, panellevel48, panelleve3 and panelleve4, the order Report lists
        // them in.
        var chapters = new[] { (first: 1, last: 12), (first: 13, last: 26), (first: 27, last: 35), (first: 36, last: 40) }.Select((c, i) =>
        {
            var panel = Rect("panellevel" + (i + 1), canvas, active: false);
            var snap = panel.gameObject.AddComponent<ScrollSnap>();
            snap.content = Rect("Content", panel, 3 * 1080);
            snap.content.gameObject.AddComponent<GridLayoutGroup>();
            autoScale.lstContentScale.Add(snap.content.gameObject);
            for (int n = c.first; n <= c.last; n++) LevelButton(snap.content, n);
            return panel.gameObject;
        }).ToArray();
        (menu.panelleve, menu.panellevel48, menu.panelleve3, menu.panelleve4) = (chapters[0], chapters[1], chapters[2], chapters[3]);

        menu.panelplayer = Obj("panelplayer", canvas, false);
        menu.tatsettig = Obj("tatsettig", canvas);
        menu.tatnhanvat = Obj("tatnhanvat", canvas);
        menu.panelshop = Shop(canvas);
        menu.panelnhanqua = Obj("gift", canvas, false);
        menu.btnNoAd = Obj("btnNoAd", canvas);
        menu.btnNoAd_1 = Obj("btnNoAd_1", chapters[0].transform);
        menu.btnNoAd_2 = Obj("btnNoAd_2", chapters[1].transform);
        menu.btnNoAd_3 = Obj("btnNoAd_3", chapters[2].transform);
        menu.btnNoAd_4 = Obj("btnNoAd_4", chapters[3].transform);
        // The first-time gift sits under NoTouchFirstTime, which starts hidden, so the gift and
        // its 1.2 scale tween component stay unwoken until that cover is shown.
        menu.NoTouchFirstTime = Obj("NoTouchFirstTime", canvas, false);
        menu.GiftFirstTime = Obj("GiftFirstTime", menu.NoTouchFirstTime.transform);
        Tween(menu.GiftFirstTime, "giftScale", DOTweenAnimationType.Scale, Vector3.one * 1.2f);
        menu.ballmenu = Obj("ballmenu", canvas);

        var spawner = Add<sinhballmenu>("sinhballmenu");
        // Two menu ball prefabs and two positions, one unit on either side of the centre.
        spawner.ball = Many(2, i => MenuBall("ball" + i));
        spawner.vitrisinh = new[] { new Vector3(-1, 0, 0), new Vector3(1, 0, 0) };
        spawner.ballchup = Obj("ballchup", spawner.transform);
        // The BlackBox is a trigger tagged xoaball at y -3, the same point at which each menu
        // ball's move tween ends.
        var blackBox = Add<BlackBoxScript>("BlackBox");
        blackBox.tag = "xoaball";
        blackBox.transform.position = new Vector3(0, -3, 0);
        blackBox.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Tween(blackBox.gameObject, "state1", DOTweenAnimationType.Scale, Vector3.one * 1.5f);
        Label<sotienvaoshop>("coins", canvas);
    }

    static void LevelButton(Transform content, int number)
    {
        var button = Add<Button>("level" + number, content);
        var lv = button.gameObject.AddComponent<level>();
        lv.numberlook = number;
        lv.label = Add<Text>("label", button.transform);
        // Only level 1 starts open: its lock child is hidden and its Button enabled. Every later
        // level shows the lock and has its Button disabled, and tick and here start hidden for all
        // levels.
        Obj("lock", button.transform, number > 1);
        Obj("tick", button.transform, false);
        Obj("here", button.transform, false);
        button.enabled = number == 1;
    }

    static GameObject MenuBall(string name)
    {
        // Menu balls are prefabs with physics and a 0.3 collider. The move tween goes to y -3 in 1
        // s, and the scale tween goes to zero in the default 0.5 s.
        var ball = Add<ballmenu>(name).gameObject;
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.3f;
        Tween(ball, "move", DOTweenAnimationType.Move, new Vector3(0, -3, 0), 1);
        Tween(ball, "scale", DOTweenAnimationType.Scale, Vector3.zero);
        Host.Prefab(ball);
        return ball;
    }

    /// <summary>The skin shop: panelshop, one Shop item per skin (named "c1" on, the unlock keys) and the gift pack.</summary>
    static GameObject Shop(Transform canvas)
    {
        var panel = Rect("panelshop", canvas, active: false);
        var shop = panel.gameObject.AddComponent<panelshop>();
        shop._ballMain = Add<Image>("ballMain", panel).gameObject;
        Tween(shop._ballMain, "ballMove", DOTweenAnimationType.Move, new Vector3(0, 100, 0));
        shop._ballChange = Skins();
        shop.tick = Obj("tick", panel, false);
        for (int id = 0; id < SkinCount; id++)
        {
            // Item id n is named "c" + (n + 1), so ID 0 is c1 and ID 16 is c17, matching the
            // sprite order of Skins; its entry in lstBorderSelected carries the same name.
            string key = "c" + (id + 1);
            var item = Rect(key, panel, 200, 200);
            var s = item.gameObject.AddComponent<Shop>();
            Set(s, "ID", id);
            Set(s, "objColor", item.gameObject.AddComponent<Image>());
            foreach (string field in new[] { "lockLV", "objBTN", "border", "tick" }) Set(s, field, Obj(field, item));
            Set(s, "txtUnlock", Add<Text>("txtUnlock", item));
            s.timesToUnlock = 2;
            s.btnWatch = Obj("btnWatch", item);
            s.imgText = Obj("imgText", item);
            // The store, used and border lists get one entry per item, added in ID order, so entry
            // n of each list belongs to ID n.
            shop.lstButtonStore.Add(Obj("store" + id, panel, false));
            shop.lstButtonUsed.Add(Obj("used" + id, panel, false));
            shop.lstBorderSelected.Add(Obj(key, panel, false));
        }
        // The gift pack sits in a GiftBox under the shop panel, while its gift object is a hidden
        // sibling placed on the panel itself.
        var box = Obj("GiftBox", panel);
        var gifts = Add<Gifts>("GiftPack", box.transform);
        foreach (string field in new[] { "noBox", "btnGift", "btnUsed", "lockLV" }) Set(gifts, field, Obj(field, gifts.transform));
        Set(gifts, "gift", Obj("gift", panel, false));
        Set(gifts, "objColor", Add<Image>("color", gifts.transform));
        return panel.gameObject;
    }

    public static void BuildGame()
    {
        MainCamera().gameObject.AddComponent<CameraManager>();
        Sounds();
        Add<Loadmap>("Loadmap");

        var canvas = Rect("Canvas", null);
        var manage = Add<GameManage>("GameManage");
        // All eleven GameManage objects are active children of the canvas, set by field name
        // through reflection.
        foreach (string field in new[] { "panelwin", "tatgameplay", "panelpause", "video", "videoSkip", "bgNhanqua", "texttime", "texttimeSkip", "texttime2", "objReborn", "eff_getStar" })
            Set(manage, field, Obj(field, canvas));
        manage.eff_dead = Add<ParticleSystem>("eff_dead").gameObject;
        manage.imglock = Skins();
        manage.lst_EffectMove = Many(4, i =>
        {
            var trail = Obj("trail" + i);
            Host.Prefab(trail);
            return trail;
        }).ToList();
        manage.btnShop = Add<Button>("btnShop", canvas);
        manage.btnSetting = Add<Button>("btnSetting", canvas);

        // The game canvas also gets a gamemenu. Its nine menu fields point to hidden placeholders
        // instead of staying null, and only skip and panelSkip are shown.
        var menu = canvas.gameObject.AddComponent<gamemenu>();
        menu.skip = Obj("skip", canvas);
        menu.panelSkip = Obj("panelSkip", canvas);
        foreach (string field in new[] { "panelmap", "panelleve", "panelplayer", "panelshop", "panelnhanqua", "panellevel48", "panelleve3", "panelleve4", "ballmenu" })
            Set(menu, field, Obj(field, canvas, false));

        Add<CountUpTime>("CountUpTime").timeShow = Add<Text>("time", canvas);
        Label<textScore>("textScore", canvas);
        Label<textdeat>("textdeat", canvas);
        Label<sotienvaoshop>("coins", canvas);

        var gift = Add<clciknhanqua>("clciknhanqua", canvas);
        // GameManage and clciknhanqua share one hidden panelnhanqua object, and the gift's
        // SkeletonAnimation lives inside it.
        manage.panelnhanqua = gift.panelnhanqua = Obj("panelnhanqua", canvas, false);
        gift.panelqua = Obj("panelqua", canvas);
        gift.EffectGift = Add<SkeletonAnimation>("EffectGift", gift.panelnhanqua.transform);
        gift.btnBuyGift = Obj("btnBuyGift", gift.panelqua.transform, false);
        Add<creatball>("creatball", canvas).ballhientai = Add<Image>("ballhientai", gift.panelqua.transform).gameObject;
        manage.boxRate = RateBox(canvas).boxRate;
        Add<dieukienwin>("dieukienwin");
    }

    /// <summary>A level: walls on the "Wall" layer, hazards, a teleport, the goal and the player ball.</summary>
    public static Attacks BuildLevel()
    {
        var level = Obj("Level");
        // Walls tagged trai, phai, tren and duoi are centred 5.4 apart across and 9.6 apart up and
        // down, and a short extra wall tagged phai stands at (0.2, -2.5). None of them is made a
        // trigger, unlike the goal, portal and stick.
        foreach (var (tag, x, y, w, h) in new[] { ("trai", -2.7f, 0f, 0.2f, 10f), ("phai", 2.7f, 0f, 0.2f, 10f), ("tren", 0f, 4.8f, 5.6f, 0.2f), ("duoi", 0f, -4.8f, 5.6f, 0.2f), ("phai", 0.2f, -2.5f, 0.2f, 0.4f) })
        {
            var wall = Box("wall", level.transform, new Vector3(x, y, 0), new Vector2(w, h), tag);
            // Every wall goes on the Wall layer, the only layer in the ball's controllerclick
            // mask.
            wall.gameObject.layer = LayerMask.NameToLayer("Wall");
        }
        // The goal is a trigger tagged win, 2 wide, at y 4 near the top wall; the portal is a
        // trigger tagged xuyen3 at (-2, 2).
        Box("Goal", level.transform, new Vector3(0, 4, 0), new Vector2(2, 0.6f), "win").isTrigger = true;
        Box("Portal", level.transform, new Vector3(-2, 2, 0), new Vector2(0.4f, 0.4f), "xuyen3").isTrigger = true;

        // Hazards are tagged deat: a Mover with conlan, tager (2.2, 1) and time 1; a Stick under
        // the Circle, whose around has _speedRotate 90; and a Swinger with shake rotFl 80.
        var mover = Box("Mover", level.transform, new Vector3(1.2f, 1, 0), new Vector2(0.4f, 0.4f), "deat").gameObject.AddComponent<conlan>();
        Set(mover, "tager", new Vector3(2.2f, 1, 0));
        mover.time = 1;
        var spinner = Add<around>("Circle", level.transform);
        spinner._speedRotate = 90;
        spinner.transform.localPosition = new Vector3(1.5f, -1, 0);
        Box("Stick", spinner.transform, new Vector3(0, 0, 0), new Vector2(1, 0.2f), "deat").isTrigger = true;
        Box("Swinger", level.transform, new Vector3(1.5f, 2.5f, 0), new Vector2(0.2f, 1), "deat").gameObject.AddComponent<shake>().rotFl = 80;

        var laser = Add<LaserRaycast>("Laser", level.transform);
        laser.transform.localPosition = new Vector3(2.5f, -2.5f, 0);
        // The laser sits at (2.5, -2.5), rotated 180 degrees about z. Its trail starts hidden at
        // half width, and the energy, start and hit parts also start hidden.
        laser.transform.localEulerAngles = new Vector3(0, 0, 180);
        laser.laserBase = laser.transform;
        laser.laserTrail = Add<SpriteRenderer>("laserTrail", laser.transform, false);
        laser.laserTrail.transform.localScale = new Vector3(0.5f, 1, 1);
        foreach (string part in new[] { "laserEnergy", "laserStart", "laserHit" }) Set(laser, part, Obj(part, laser.transform, false));

        var ball = Obj("Ball", level.transform);
        // Program's Report finds the ball by the player tag. It starts at (0, -4), near the bottom
        // wall, at a 0.35 scale.
        ball.tag = "player";
        ball.layer = LayerMask.NameToLayer("Ball");
        ball.transform.localPosition = new Vector3(0, -4, 0);
        ball.transform.localScale = Vector3.one * 0.35f;
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<controller>();
        // The same controllerclick type also sits on the menu canvas, where its mask is left
        // unset.
        ball.AddComponent<controllerclick>().mask = LayerMask.GetMask("Wall");
        // Prefab takes the whole level tree out of the scene, so none of its behaviours wake here;
        // only clones made from it run.
        Host.Prefab(level);

        // Attacks is the asset Register stores under every map name, with the level prefab in
        // Level.
        var attacks = ScriptableObject.CreateInstance<Attacks>();
        attacks.Level = level;
        return attacks;
    }

    static BoxCollider2D Box(string name, Transform parent, Vector3 position, Vector2 size, string tag)
    {
        var box = Add<BoxCollider2D>(name, parent);
        box.size = size;
        box.tag = tag;
        box.transform.localPosition = position;
        return box;
    }
}
