/*
 * Builds the first chapter's scene entirely in code and then lets the caller step and read it.
 * Load makes the UI panels first, then a Services object holding the managers, then the player
 * with its camera, and then four rooms whose interactive objects are wired to the components that
 * react to them; Engine.StartScene runs only at the end. Later objects take references to earlier
 * ones, so the build order matters. Frame and Run advance time. Status reads the live scene back
 * as one line, finding objects by the names Load gave them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Audio;
using InDaMansion;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: builds the first scene with the game's classes as the scene file would,
/// loads it, and plays the player's animator controller (walking while isWalking is above 0).
/// </summary>
public static class FirstScene
{
    /// <summary>
    /// Builds and loads the scene; the intro cutscene plays when playIntroCutscene is on.
    /// </summary>
    public static void Load(string sceneName = "Chapter_1", bool playIntroCutscene = true)
    {
        Engine.NewScene(sceneName);

        // The dialog box is hidden by alpha 0 rather than SetActive(false), so it stays active and
        // GameObject.Find in Status can still reach it; its Text children are looked up there by
        // the names speakerName and lineText.
        GameObject textBox = Panel("DialogTextBox", 0f);
        Make("speakerName", 0f, 0f, textBox).AddComponent<Text>();
        Make("lineText", 0f, 0f, textBox).AddComponent<Text>();
        GameObject lampCanvas = Panel("LampCanvas", 0f);
        GameObject lampBG = Make("bg", 0f, 0f, lampCanvas);
        lampBG.AddComponent<Image>();
        Make("fire", 0f, 0f, lampBG).AddComponent<Animator>();
        GameObject inspectPanel = Panel("InspectPanel", 0f);
        GameObject inventoryPanel = Panel("InventoryPanel", 1f);
        GameObject toolTip = Make("toolTip", 0f, 0f, inventoryPanel);
        GameObject tutorialCanvas = Make("TutorialCanvas", 0f, 0f);
        // Ten parts, tutorialPart0 to tutorialPart9, each made under the tutorial canvas and
        // deactivated at once; the list keeps index order and is handed to the TutorialController
        // below.
        List<GameObject> tutorialParts = Enumerable.Range(0, 10).Select(i => Hidden(Make("tutorialPart" + i, 0f, 0f, tutorialCanvas))).ToList();

        GameObject services = Make("Services", 0f, 0f);
        GameManager gameManager = services.AddComponent<GameManager>();
        gameManager.playIntroCutscene = playIntroCutscene;
        gameManager.menuAudioClip = Clip("menu", 60f);
        gameManager.introAudioClip = Clip("intro", 60f);
        gameManager.Room2AudioClip = Clip("room2", 60f);
        gameManager.Room3AudioClip = Clip("room3", 60f);
        gameManager.Room4AudioClip = Clip("room4", 60f);
        services.AddComponent<SaveLoadManager>();
        services.AddComponent<DialogManager>();
        services.AddComponent<LanguageManager>();
        InventoryManager inventory = services.AddComponent<InventoryManager>();
        inventory.canvasGroup = inventoryPanel.GetComponent<CanvasGroup>();
        inventory.toolTip = toolTip;
        // Fewer slots than the scene's four items, so that the wheel has an item to scroll in.
        for (int i = 0; i < 3; i++)
            inventory.slots.Add(new InventorySlot());
        services.AddComponent<InspectManager>().inspectObjectsCanvasGroup = inspectPanel.GetComponent<CanvasGroup>();
        services.AddComponent<MenuManager>().menuCanvasGroup = Panel("PauseMenu", 0f).GetComponent<CanvasGroup>();
        services.AddComponent<AudioPresenter>().AudioListener = Make("AudioListener", 0f, 0f).AddComponent<AudioListener>();
        IntroCutscene intro = services.AddComponent<IntroCutscene>();
        TutorialController tutorial = services.AddComponent<TutorialController>();
        intro.tutorialController = tutorial;
        tutorial.tutorialParts = tutorialParts;

        // The player starts inside room 1, which spans x 0 to 20 around its center 10 (see Room).
        GameObject playerGO = Make("Player", 3f, -1.899f);
        playerGO.tag = Tags.player;
        playerGO.AddComponent<Rigidbody2D>();
        playerGO.AddComponent<SpriteRenderer>().sprite = Sprite(1f, 2f);
        playerGO.AddComponent<Animator>();
        playerGO.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 2f);
        PlayerInput input = playerGO.AddComponent<PlayerInput>();
        // Shift binds tighter than |, so the mask holds one bit for each of the two layers; IO
        // puts every interactive object on Tags.ioLayer.
        input.interactiveObjectsLayerMask = 1 << Tags.ioLayer | 1 << Tags.nrioLayer;
        input.inventoryBinds = new List<KeyCode> { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 };
        input.cursorDefault = Texture("Default");
        input.cursorInspect = Texture("Inspect");
        input.cursorUse = Texture("Use");
        input.cursorPick = Texture("Pick");
        input.cursorCross = Texture("Cross");
        input.cursorMove = Texture("Move");
        PlayerLamp lamp = playerGO.AddComponent<PlayerLamp>();
        lamp.fireINSound = Clip("fireIn", 1f);
        lamp.fireOUTSound = Clip("fireOut", 1f);
        Player player = playerGO.AddComponent<Player>();
        // A mask with only bit WallLayer set (1 << 9 = 512), matching the layer Room gives each
        // side wall.
        player.wallLayer = 1 << WallLayer;
        // These are private serialized fields on Player, so they are set by reflection and the
        // names must match the fields exactly.
        Serialized(player, "maxSpeed", 3f);
        Serialized(player, "stepsClips", new[] { Clip("step", 0.3f) });
        Serialized(player, "stepsReverbedClips", new[] { Clip("stepReverbed", 0.3f) });
        Make("PlayerBox", 0f, 0f, playerGO).AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 2f);
        Hidden(Make("playerLamp", 0.3f, 0f, playerGO)).AddComponent<Light>();
        // The camera is a child of the player at local 0,0, so it moves with the player; its 16 by
        // 9 box is a trigger made by Box.
        GameObject cameraGO = Make("Main Camera", 0f, 0f, playerGO);
        cameraGO.tag = "MainCamera";
        cameraGO.AddComponent<Camera>();
        Box(cameraGO, 16f, 9f);

        // Room i is centered at 30i - 20, giving 10, 40, 70 and 100, so each 20-wide room leaves a
        // 10-unit gap before the next; only room 3 uses reverbed steps.
        for (int i = 1; i <= 4; i++)
            Room("room" + i, 30f * i - 20f, i == 3);

        // Room 1: the tutorial's mirror, door and rag, and a note to read.
        BrokenMirrorIO mirror = IO<BrokenMirrorIO>("mirror", 5f, IOState.Inspect, InteractLookType.Up);
        // BrokeMirror sets the broke trigger through GetComponent<Animator>, so the mirror needs
        // an Animator of its own.
        mirror.gameObject.AddComponent<Animator>();
        // Close-ups are inactive children of the inspect panel; InspectManager activates one when
        // inspected, and Status then lists it because its name ends in CloseUp.
        mirror.inspectObject = Hidden(Make("mirrorCloseUp", 0f, 0f, inspectPanel));
        InspectIO note = IO<InspectIO>("note", 9f, IOState.Inspect, InteractLookType.Back);
        note.inspectObject = Hidden(Make("noteCloseUp", 0f, 0f, inspectPanel));
        ItemIO rag = Item("rag", 13f);
        DoorIO door = Door("door", 18f, "room2", 33f);
        // Interact invokes onInteract after the state's action, so the tutorial ends its current
        // part only after the mirror is inspected, the door used or the rag taken.
        foreach (InteractiveObject tutorialObject in new InteractiveObject[] { mirror, door, rag })
            tutorialObject.onInteract.AddListener(tutorial.EndCurrentPart);
        tutorial.mirror = mirror.gameObject;
        tutorial.door = door.gameObject;
        tutorial.rag = rag.gameObject;
        tutorial.ioInRoom1 = new List<GameObject> { mirror.gameObject, note.gameObject, rag.gameObject, door.gameObject };
        TorchManager teaser = Make("teaserTorches", 10f, 1f).AddComponent<TorchManager>();
        teaser.torches = new List<TeaserTorch>
        {
            new TeaserTorch { torchGO = Make("teaserTorch1", 8f, 1f), onTime = 2f, offTime = 4f },
            new TeaserTorch { torchGO = Make("teaserTorch2", 12f, 1f), onTime = 3f, offTime = 6f }
        };

        // Room 2: the lamp, a whisper, the shadow, a torch that lights when seen.
        Door("door2back", 31f, "room1", 17f).onInteract.AddListener(gameManager.RestartIntroSound);
        ItemIO lampItem = Item("lamp", 36f);
        // Both listeners run on each interaction with the lamp item: one gives the player the
        // lamp, the other starts the lamp tutorial.
        lampItem.onInteract.AddListener(() => player.HasLamp = true);
        lampItem.onInteract.AddListener(tutorial.StartLampTutorial);
        SpeechOnTriggerEnter2D speech = Make("whisperTrigger", 40f, -1.9f).AddComponent<SpeechOnTriggerEnter2D>();
        Box(speech.gameObject, 1f, 3f);
        speech.speech_id = "sp_room2_whisper";
        speech.sound = Clip("whisper", 1.5f);
        speech.soundPos = speech.transform;
        ShadowSpawnTrigger shadowTrigger = Make("shadowTrigger", 43f, -1.9f).AddComponent<ShadowSpawnTrigger>();
        Box(shadowTrigger.gameObject, 1f, 3f);
        // The shadow and its target have no parent, so their x and y are world positions; the
        // shadow starts inactive.
        shadowTrigger.shadow = Hidden(Make("shadow", 0f, -1.9f)).transform;
        shadowTrigger.target = Make("shadowTarget", 47f, -1.9f).transform;
        Make("shadowController", 5f, 0f).AddComponent<Animator>().gameObject.AddComponent<ShadowController>().mirror = mirror;
        Torch("torch", 45f).AddComponent<Torch>();
        door.onInteract.AddListener(gameManager.StartPlayRoom2Sound);
        Door("door3", 48f, "room3", 63f).onInteract.AddListener(gameManager.StartPlayRoom3Sound);

        // Room 3: the torch puzzle.
        Door("door3back", 61f, "room2", 47f);
        Room3Puzzle room3 = Make("room3Puzzle", 70f, 0f).AddComponent<Room3Puzzle>();
        room3.key1Correct = "ACBD";
        room3.key2Correct = "DBCA";
        room3.sp_onKey1Invoked = "sp_room3_key1";
        room3.sp_onKey2Invoked = "sp_room3_key2";
        room3.trigger_gluhStena = Make("deafWallTrigger", 78f, -1.9f);
        Box(room3.trigger_gluhStena, 1f, 3f);
        room3.room3Cutscene = Make("room3Cutscene", 70f, 0f).AddComponent<Room3Cutscene>();
        room3.room3Cutscene.gameObject.AddComponent<Animator>();
        room3.torches = new List<TorchRoom3IO>();
        foreach (string letter in new[] { "A", "B", "C", "D" })
        {
            // Count is read before Add, so the torches stand at 64, 67, 70 and 73 in letter order
            // A to D.
            TorchRoom3IO torch = IO<TorchRoom3IO>("torch" + letter, 64f + 3f * room3.torches.Count, IOState.Use, InteractLookType.Up);
            torch.gameObject.AddComponent<Animator>();
            torch.room3puzzle = room3;
            torch.letter = letter;
            // rag is the ID that Item gave the rag in room 1.
            torch.itemID = "rag";
            torch.burnSound = Clip("burn", 1f);
            room3.torches.Add(torch);
        }
        Item("skull", 76f);
        Door("door4", 79f, "room4", 93f).onInteract.AddListener(gameManager.StartPlayRoom4Sound);

        // Room 4: the slot puzzle, the skeleton, the photo cache, the victim, the drawer's lock.
        Door("door4back", 91f, "room3", 77f);
        Room4Puzzle room4 = Make("room4Puzzle", 100f, 0f).AddComponent<Room4Puzzle>();
        room4.skeletonGhost = Clip("ghost", 3f);
        room4.leftTorch = Torch("leftTorch", 93f).AddComponent<TorchIO>();
        room4.skeletonIO = Make("skeleton", 103f, -1.9f).AddComponent<SkeletonIO>();
        room4.skeletonIO.gameObject.AddComponent<Animator>();
        room4.room4Slots = new List<Room4Slot>();
        foreach (var (slotName, x, itemID) in new[] { ("slot1", 96f, "skull"), ("slot2", 99f, "bone") })
        {
            SlotRoom4IO slot = IO<SlotRoom4IO>(slotName, x, IOState.Use, InteractLookType.Default);
            slot.room4Puzzle = room4;
            slot.correctItemID = itemID;
            room4.room4Slots.Add(new Room4Slot { slot = slot });
        }
        Item("bone", 106f);
        Make("ghost", 105f, -1.9f).AddComponent<SetActiveForAnims>();
        GameObject victim = Make("victim", 108f, -1.9f);
        victim.AddComponent<Animator>();
        victim.AddComponent<Victim>();
        Box(victim, 1f, 2f);
        // The photo starts inactive; the cache's onPhotoEvent turns it on, and Status then reports
        // showing photo.
        GameObject photo = Hidden(Make("photo", 101f, 0f));
        player.room4PhotoEvent = Make("photoCache", 101f, -1.9f).AddComponent<CacheRoom4IO>();
        player.room4PhotoEvent.onPhotoEvent.AddListener(() => photo.SetActive(true));
        DrawerController drawer = Make("drawer", 109f, -1.9f).AddComponent<DrawerController>();
        drawer.canvasGroup = Panel("DrawerPanel", 0f).GetComponent<CanvasGroup>();
        // A fresh UnityEvent is assigned before the listener is added; once the key is correct the
        // player's current drawer becomes this drawer.
        SequenceAppendPuzzle drawerLock = Make("drawerLock", 109f, -1.9f).AddComponent<SequenceAppendPuzzle>();
        drawerLock.keyCorrect = "312";
        drawerLock.OnKeyCorrect = new UnityEvent();
        drawerLock.OnKeyCorrect.AddListener(() => player.CurrentDrawerManager = drawer);

        Engine.StartScene();
    }

    /// <summary>
    /// Layer given to every room side wall; the player's wallLayer mask is built from it.
    /// </summary>
    public const int WallLayer = 9;

    /// <summary>
    /// One frame, then the player's animator controller: walking while isWalking is above 0.
    /// </summary>
    public static void Frame()
    {
        Engine.Frame();
        // Runs after the engine frame, so the state follows the isWalking value of that frame:
        // above 0 plays walking, 0 or below plays idle.
        Animator animator = Container.GameManager.Player.animator;
        animator.Play(animator.GetFloat("isWalking") > 0f ? "walking" : "idle");
    }

    /// <summary>
    /// Frames for that many seconds.
    /// </summary>
    public static void Run(float seconds)
    {
        // The frame count is seconds divided by Engine.frameTime, rounded to nearest with ties to
        // even: with a frame time of 0.02, 1.5 s gives 75 frames; zero or negative seconds run
        // none.
        for (int i = (int)Math.Round(seconds / Engine.frameTime); i > 0; i--)
            Frame();
    }

    /// <summary>
    /// What a player sees and hears now, in one line.
    /// </summary>
    public static string Status()
    {
        Player player = Container.GameManager.Player;
        // Room, position, facing, cursor and music are always present, in that order; the rest are
        // added only when they apply. Music lists the clip names of every looped AudioSource now
        // playing, looped sounds included, or - when there are none.
        List<string> parts = new List<string>
        {
            string.Format("{0} x={1:0.00} facing {2}", Container.GameManager.currentRoomName, player.transform.position.x, player.FacingRight ? "right" : "left"),
            "cursor " + (Cursor.current != null ? Cursor.current.name : "Default"),
            "music " + string.Join(",", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.loop && s.isPlaying).Select(s => s.clip.name).DefaultIfEmpty("-"))
        };
        if (InventoryManager.from != null)
            parts.Add("held " + InventoryManager.from.CurrentItem.itemID);
        // The dialog counts as shown while its CanvasGroup alpha is above 0; the box itself stays
        // active.
        GameObject textBox = GameObject.Find("DialogTextBox");
        if (textBox.GetComponent<CanvasGroup>().alpha > 0f)
            parts.Add(string.Format("dialog {0}: \"{1}\"", textBox.transform.FindChild("speakerName").GetComponent<Text>().text,
                textBox.transform.FindChild("lineText").GetComponent<Text>().text));
        // FindObjectsOfType returns only active objects, so a close-up, tutorial part or photo is
        // listed only while activated.
        foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .Where(go => go.name.EndsWith("CloseUp") || go.name.StartsWith("tutorialPart") || go.name == "photo"))
            parts.Add("showing " + shown.name);
        if (GameObject.Find("DrawerPanel").GetComponent<CanvasGroup>().alpha > 0f)
            parts.Add("showing drawer");
        if (Container.MenuManager.isPaused)
            parts.Add("pause menu");
        if (player.PlayerLamp.IsEnabled)
            parts.Add("lamp lit");
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// Parenting comes first with worldPositionStays false, then the local position is set, so x
    /// and y are relative to the parent, or world coordinates when there is none.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Panels stay active and are hidden by alpha alone; interactable follows the alpha, so 0 gives
    /// a hidden, inert panel and 1 a shown, interactable one.
    /// </summary>
    static GameObject Panel(string name, float alpha)
    {
        GameObject go = Make(name, 0f, 0f);
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        group.alpha = alpha;
        group.interactable = alpha > 0f;
        return go;
    }

    /// <summary>
    /// Every box made here is a trigger, reporting overlaps without blocking; floors and walls use
    /// plain BoxCollider2D instead.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return box;
    }

    /// <summary>
    /// Makes a 20 by 6 room sprite, a 20 by 1 floor whose center is 3.5 below the room's, so it
    /// spans -4 to -3 just under the sprite, and two 0.5-wide walls at centerX ± 10.25 on
    /// WallLayer. For room 1 (center 10) the walls stand at -0.25 and 20.25, just outside the
    /// sprite's 0 to 20.
    /// </summary>
    static void Room(string name, float centerX, bool reverbed)
    {
        GameObject room = Make(name, centerX, 0f);
        room.tag = Tags.room;
        room.AddComponent<SpriteRenderer>().sprite = Sprite(20f, 6f);
        BoxCollider2D floor = room.AddComponent<BoxCollider2D>();
        floor.size = new Vector2(20f, 1f);
        floor.offset = new Vector2(0f, -3.5f);
        RoomData data = room.AddComponent<RoomData>();
        data.useReverbedSteps = reverbed;
        foreach (float side in new[] { -1f, 1f })
        {
            GameObject wall = Make(name + "Wall", centerX + side * 10.25f, 0f);
            wall.layer = WallLayer;
            wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 6f);
        }
    }

    /// <summary>
    /// Each interactive object gets a 1 by 2 sprite at y -1.9 on Tags.ioLayer, a 2.6 by 3 trigger
    /// box for InteractiveObject's enter and exit tracking, and a hidden child named outline, which
    /// SetSelected finds by that exact name. The component is added last, then given its state and
    /// look type.
    /// </summary>
    static T IO<T>(string name, float x, IOState state, InteractLookType lookType) where T : InteractiveObject, new()
    {
        GameObject go = Make(name, x, -1.9f);
        go.layer = Tags.ioLayer;
        go.AddComponent<SpriteRenderer>().sprite = Sprite(1f, 2f);
        Box(go, 2.6f, 3f);
        Hidden(Make("outline", 0f, 0f, go));
        T io = go.AddComponent<T>();
        io.state = state;
        io.interactLookType = lookType;
        return io;
    }

    static ItemIO Item(string itemID, float x)
    {
        ItemIO item = IO<ItemIO>(itemID, x, IOState.GiveItem, InteractLookType.Default);
        item.item = new Item { itemID = itemID, cursorTexture = Texture(itemID) };
        return item;
    }

    static DoorIO Door(string name, float x, string targetRoomName, float targetX)
    {
        DoorIO door = IO<DoorIO>(name, x, IOState.Move, InteractLookType.Back);
        door.targetRoomName = targetRoomName;
        door.targetX = targetX;
        return door;
    }

    static GameObject Torch(string name, float x)
    {
        GameObject torch = Make(name, x, 0f);
        torch.AddComponent<Animator>();
        Box(torch, 1f, 1f);
        Hidden(Make("fireLight", 0f, 0.5f, torch)).AddComponent<Light>();
        return torch;
    }

    /// <summary>
    /// At 100 pixels per unit the texture is width*100 by height*100 pixels, so the sprite measures
    /// width by height world units with a centered pivot: Sprite(1f, 2f) is a 100 by 200 texture
    /// shown 1 by 2.
    /// </summary>
    static Sprite Sprite(float width, float height)
    {
        return UnityEngine.Sprite.Create(Texture("blank", (int)(width * 100), (int)(height * 100)),
            new Rect(0f, 0f, width * 100f, height * 100f), new Vector2(0.5f, 0.5f), 100f);
    }

    static Texture2D Texture(string name, int width = 32, int height = 32)
    {
        return new Texture2D(width, height) { name = name };
    }

    /// <summary>
    /// A mono clip at 1000 samples per second with seconds*1000 samples, truncated to an int, so
    /// its length matches seconds: 0.3 s gives 300 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as the scene file does.
    /// </summary>
    static void Serialized(object target, string field, object value)
    {
        // GetField searches only instance non-public fields of the runtime type; a name it cannot
        // find yields null, and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
