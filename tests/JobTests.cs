using System.IO;
using Audio;
using InDaMansion;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test for each job of the game, played from the example's scene.
/// </summary>
public class JobTests
{
    [Fact]
    public void SceneStartFindsPlayerAndRoomsAndStartsTheIntroOrItsMusic()
    {
        FirstScene.Load("Chapter_1", true);
        // The flag is set after loading but before the first frame, so the later false shows that
        // the scene's first frame clears earlier save data.
        Container.SaveLoadManager.SetBool("old", true);
        FirstScene.Frame();
        Assert.Equal("room1", Container.GameManager.currentRoomName);
        Assert.True(Container.AudioController.MusicEnabled);
        Assert.False(Container.SaveLoadManager.GetBool("old", false));
        // On that first frame the intro holds the player still and raises the mansion_intro
        // animator flag.
        Assert.True(ThePlayer.CantMove);
        Assert.True(ThePlayer.animator.GetBool("mansion_intro"));

        // With Load's defaults the player ends up free to move and the intro music plays, while
        // the Main_menu scene picks the menu music instead.
        Load();
        Assert.False(ThePlayer.CantMove);
        Assert.Equal("music intro", Music);
        Load(sceneName: "Main_menu");
        Assert.Equal("music menu", Music);
    }

    [Fact]
    public void WalkMovesTurnsStopsAtWallsAndPlaysSteps()
    {
        Load();
        // Walking left for 0.5 s turns the player and takes it below x 2.5. Another 2 s of walking
        // would pass x 0, so the expected range of 0.3 to 0.6 shows the walk stops short of the
        // room's left border.
        Input.SetAxis("Horizontal", -1f);
        FirstScene.Run(0.5f);
        Assert.False(ThePlayer.FacingRight);
        Assert.True(ThePlayer.transform.position.x < 2.5f);
        FirstScene.Run(2f);
        Assert.InRange(ThePlayer.transform.position.x, 0.3f, 0.6f);

        Input.SetAxis("Horizontal", 0f);
        // With a drawer open and a dialog running, holding right moves nothing. Once the dialog
        // ends, the same input walks the player and closes the drawer, leaving
        // CurrentDrawerManager null.
        ThePlayer.CurrentDrawerManager = Get<DrawerController>("drawer");
        ThePlayer.IsInDialog = true;
        Input.SetAxis("Horizontal", 1f);
        FirstScene.Run(0.5f);
        Assert.InRange(ThePlayer.transform.position.x, 0.3f, 0.6f);
        ThePlayer.IsInDialog = false;
        FirstScene.Run(0.5f);
        Assert.Null(ThePlayer.CurrentDrawerManager);
        Assert.True(ThePlayer.FacingRight && ThePlayer.transform.position.x > 1f);

        // The step sound depends on the room: room3 gives the reverbed step instead of the plain
        // one.
        Find("Player").SendMessage("PlayStepSound");
        Assert.True(Playing("step"));
        Container.GameManager.SetRoom("room3", 70f);
        Find("Player").SendMessage("PlayStepSound");
        Assert.True(Playing("stepReverbed") && !Playing("step"));
    }

    [Fact]
    public void HoverSelectsInsideTheBoxAndDeselectsOnLeaving()
    {
        Load();
        // Hovering an object sets the cursor to its action and shows its outline, and hovering
        // another object moves the outline over to it.
        Hover("note");
        Assert.Equal("Inspect", CursorName);
        Assert.True(Find("note").transform.FindChild("outline").gameObject.activeSelf);
        Hover("door");
        Assert.Equal("Move", CursorName);
        Assert.False(Find("note").transform.FindChild("outline").gameObject.activeSelf);
        // Here the extra argument puts the hover point outside the object's box. After a frame the
        // cursor falls back to Default and the outline hides, and the rag case shows nothing is
        // selected from outside its box.
        Hover("door", 10f);
        FirstScene.Frame();
        Assert.Equal("Default", CursorName);
        Assert.False(Find("door").transform.FindChild("outline").gameObject.activeSelf);
        Hover("rag", 30f);
        Assert.Equal("Default", CursorName);
    }

    [Fact]
    public void ClickInspectsPicksAndMoves()
    {
        Load();
        // Clicking the note turns the player to face left toward it, makes it look back and opens
        // the close-up, and Escape closes all of that.
        Click("note", 9.2f);
        Assert.True(ThePlayer.IsInspecting && ThePlayer.LookingBack && Shown("noteCloseUp"));
        Assert.False(ThePlayer.FacingRight);
        Key(KeyCode.Escape);
        Assert.False(ThePlayer.IsInspecting || Shown("noteCloseUp"));
        // The mirror is inspected looking up, and Space ends an inspection just as Escape does.
        Click("mirror");
        Assert.True(ThePlayer.LookingUp);
        Key(KeyCode.Space);
        Assert.False(ThePlayer.IsInspecting);

        // A picked item stays hidden after a save and load round trip, and the saved data keeps
        // its rag.taken flag.
        Click("rag");
        Assert.False(Shown("rag"));
        Container.SaveLoadManager.SaveGame();
        Container.SaveLoadManager.LoadGame();
        FirstScene.Frame();
        Assert.False(Shown("rag"));
        Assert.True(Container.SaveLoadManager.GetBool("rag.taken", false));

        // The door sends the player to room2 at x 33.
        Click("door");
        Assert.Equal("room2", Container.GameManager.currentRoomName);
        Assert.Equal(33f, ThePlayer.transform.position.x);
    }

    [Fact]
    public void InventoryKeyHoldsTheItemAndObjectsAcceptOrRefuseIt()
    {
        Load();
        // Putting the rag on key 1 and pressing it turns the cursor into the rag and holds it as
        // the item cursor. Escape drops it and clears from.
        TakeItem("rag", KeyCode.Alpha1);
        Assert.Equal("rag", CursorName);
        Assert.True(InventoryManager.itemCursor);
        Key(KeyCode.Escape);
        Assert.False(InventoryManager.itemCursor);
        Assert.Null(InventoryManager.from);

        // The note refuses the rag: the item cursor ends, the Cross cursor shows and the player's
        // wtfed flag is set. The torch accepts the rag and burns, and the item cursor stays held
        // afterwards.
        Key(KeyCode.Alpha1);
        Click("note");
        Assert.False(InventoryManager.itemCursor);
        Assert.Equal("Cross", CursorName);
        Assert.True(ThePlayer.animator.GetBool("wtfed"));

        Key(KeyCode.Alpha1);
        Click("torchA");
        Assert.True(Get<TorchRoom3IO>("torchA").isBurn);
        Assert.True(InventoryManager.itemCursor);
    }

    [Fact]
    public void EscapeOpensAndClosesThePauseMenu()
    {
        Load();
        // The whisper clip is 5000 samples at 1000 Hz, so it lasts 5 s and is still playing when
        // Escape pauses. Pausing stops it while the intro music goes on, and the second Escape
        // resumes the game and the whisper.
        int whisper = Container.SoundPlayer.PlayAudioClip2D(AudioClip.Create("whisper", 5000, 1, 1000, false));
        Key(KeyCode.Escape);
        Assert.True(Container.MenuManager.isPaused && ThePlayer.IsInMenu);
        Assert.Equal(1f, Get<CanvasGroup>("PauseMenu").alpha);
        Assert.False(Container.SoundPlayer.IsAudioClipCodePlaying(whisper));
        Assert.Equal("music intro", Music);
        Key(KeyCode.Escape);
        Assert.False(Container.MenuManager.isPaused || ThePlayer.IsInMenu);
        Assert.True(Container.SoundPlayer.IsAudioClipCodePlaying(whisper));
    }

    [Fact]
    public void LampSwitchesWithFAndItsAnimationEvents()
    {
        Load();
        // F does nothing until the lamp has been picked up.
        Key(KeyCode.F);
        Assert.False(ThePlayer.animator.GetBool("lamp_on"));
        Click("lamp");
        Assert.True(ThePlayer.HasLamp);
        Key(KeyCode.F);
        Assert.True(ThePlayer.animator.GetBool("lamp_on"));
        // The lamp's animation event is sent by hand here. EnablePlayerLamp shows the lamp, plays
        // fireIn and sets the fire animator's fireON, and within 2 s the lantern line is typed,
        // the lamp canvas is hidden and lampUsed is set.
        Find("Player").SendMessage("EnablePlayerLamp");
        Assert.True(Shown("playerLamp") && Playing("fireIn"));
        Assert.True(Find("fire").GetComponent<Animator>().GetBool("fireON"));
        FirstScene.Run(2f);
        Assert.Equal(Container.LanguageManager.GetTextValue("sp_lantern_00"), FinishTyping());
        Assert.Equal(0f, Get<CanvasGroup>("LampCanvas").alpha);
        Assert.True(ThePlayer.lampUsed);
        // DisablePlayerLamp hides the lamp again and plays fireOut.
        Find("Player").SendMessage("DisablePlayerLamp");
        Assert.False(Shown("playerLamp"));
        Assert.True(Playing("fireOut"));
    }

    [Fact]
    public void DialogTypesTheLineThenEndsItAndRunsItsCallback()
    {
        Load();
        // Hovering the note first shows two things: queuing a line resets the cursor to Default,
        // and the note's outline stays off after the dialog ends.
        Hover("note");
        bool ended = false;
        Container.DialogManager.AddANewLineToDialogQueue("Host", Color.white, "Hello there", () => ended = true, true);
        // The one-argument overload queues a Narrator line, which shows in red once the first line
        // has ended.
        Container.DialogManager.AddANewLineToDialogQueue("Who is there?");
        Assert.Equal("Default", CursorName);
        // After 0.2 s the first line is only partly typed. The first Fire1 completes it, and the
        // second ends it and runs its callback.
        FirstScene.Run(0.2f);
        Assert.Equal("Host", Get<Text>("speakerName").text);
        Assert.True(Line.Length > 0 && Line.Length < "Hello there".Length);
        Fire1();
        FirstScene.Frame();
        Assert.Equal("Hello there", Line);
        Fire1();
        Assert.True(ended);
        Assert.Equal("Narrator", Get<Text>("speakerName").text);
        Assert.Equal(Color.red, Get<Text>("speakerName").color);
        Assert.False(Find("note").transform.FindChild("outline").gameObject.activeSelf);

        // The delayed line waits 1 s, so after 0.9 s the queue still holds a single entry and the
        // delayed line has not been added yet.
        Container.DialogManager.AddANewLineToDialogQueueWithDelay("Later", 1f);
        FirstScene.Run(0.9f);
        Assert.Single(Container.DialogManager.dialogQueue);
    }

    [Fact]
    public void LocalizedTextComesFromTheLanguageFile()
    {
        Load();
        // A known key gives its text from the language file, and a missing key comes back as the
        // key itself.
        Assert.Equal("Narrator", Container.LanguageManager.GetTextValue("UI_Mark"));
        Assert.Equal("no_such_key", Container.LanguageManager.GetTextValue("no_such_key"));
    }

    [Fact]
    public void SaveWritesTheGameAndLoadPutsThePlayerBack()
    {
        Load();
        Container.GameManager.SetRoom("room1", 7f);
        // Flipping turns the player to face left, as facingRight=False in the save shows. The save
        // is written as key=value lines to save.txt under the persistent data path, and puzzle and
        // trigger states are written even when they are untouched.
        ThePlayer.Flip();
        Container.SaveLoadManager.SaveGame();
        string[] saved = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "save.txt"));
        Assert.Contains("Player.facingRight=False", saved);
        Assert.Contains("GameManager.currentRoomName=room1", saved);
        Assert.Contains("room4Puzzle.puzzleDone=False", saved);
        Assert.Contains("whisperTrigger.speechInvoked=False", saved);
        Assert.Contains("shadowTrigger.speechInvoked=False", saved);

        // Moving somewhere else before loading shows that LoadGame restores the saved room and x.
        // ClearCurrentGameData then drops the keys, so GetString gives back the default.
        Container.GameManager.SetRoom("room2", 40f);
        Container.SaveLoadManager.LoadGame();
        Assert.Equal("room1", Container.GameManager.currentRoomName);
        Assert.Equal(7f, ThePlayer.transform.position.x);
        Container.SaveLoadManager.ClearCurrentGameData();
        Assert.Equal("none", Container.SaveLoadManager.GetString("GameManager.currentRoomName", "none"));
    }

    [Fact]
    public void RoomsGiveBordersHeightLightAndReverb()
    {
        Load();
        // room1 spans x 0 to 20.
        RoomData.RoomBorders borders = Container.GameManager.GetCurrentRoomBorders();
        Assert.Equal(0f, borders.minX);
        Assert.Equal(20f, borders.maxX);
        // Entering room3 puts the player at its floor height of about -1.899 and turns on reverbed
        // steps, and room3's left border is at x 60.
        Container.GameManager.SetRoom("room3", 70f);
        Assert.Equal(-1.899f, ThePlayer.transform.position.y, 3);
        Assert.True(ThePlayer.useReverbedSteps);
        Assert.Equal(60f, Container.GameManager.GetCurrentRoomBorders().minX);
        // SetRoom with attic is expected to change nothing: the room stays room3 and the player
        // stays at x 70.
        Container.GameManager.SetRoom("attic", 1f);
        Assert.Equal("room3", Container.GameManager.currentRoomName);
        Assert.Equal(70f, ThePlayer.transform.position.x);
    }

    [Fact]
    public void MusicIsReplacedStoppedPausedAndResumed()
    {
        Load();
        // Each room sound replaces the current music. Pausing shows as music -, the same reading
        // that stopping gives, and resuming brings back the same track.
        Container.GameManager.StartPlayRoom2Sound();
        Assert.Equal("music room2", Music);
        Container.GameManager.PauseMusic();
        Assert.Equal("music -", Music);
        Container.GameManager.ResumeMusic();
        Assert.Equal("music room2", Music);
        Container.GameManager.StartPlayRoom3Sound();
        Assert.Equal("music room3", Music);
        Container.GameManager.StartPlayRoom4Sound();
        Container.GameManager.StopMusic();
        Assert.Equal("music -", Music);
    }

    [Fact]
    public void AudioPlayerCodesClipsAndControlsThem()
    {
        Load();
        // The clip is 1000 samples at 1000 Hz, so it lasts 1 s. The codes handed out grow with
        // each call, across the sound player and the music player alike.
        AudioClip clip = AudioClip.Create("knock", 1000, 1, 1000, false);
        ISoundPlayer sounds = Container.SoundPlayer;
        int flat = sounds.PlayAudioClip2D(clip, 0.5f), placed = sounds.PlayAudioClip3D(clip, new Vector3(4f, 1f, 0f), 6f, 1f, true);
        int music = Container.MusicPlayer.PlayMusicClip(clip, 0.4f);
        Assert.True(flat > 0 && placed > flat && music > placed);
        // The expected sources match three clips. The flat clip at 0.5 is scaled by sound volume
        // 0.8 to 0.4. The placed clip loops with range 6 at x 4. The music is muted to 0 but still
        // loops and stays fully 2D.
        Container.AudioController.SoundVolume = 0.8f;
        Container.AudioController.MusicEnabled = false;
        AudioSource[] sources = Object.FindObjectsOfType<AudioSource>();
        Assert.Contains(sources, s => s.volume == 0.4f && !s.loop);
        Assert.Contains(sources, s => s.maxDistance == 6f && s.loop && s.transform.position.x == 4f);
        Assert.Contains(sources, s => s.volume == 0f && s.loop && s.spatialBlend == 0f);
        sounds.SetSourcePositionTo(placed, new Vector3(9f, 0f, 0f));
        sounds.SetAudioListenerToPosition(new Vector3(2f, 0f, 0f));
        Assert.Equal(2f, Get<AudioListener>("AudioListener").transform.position.x);

        // Pausing all sounds stops the placed clip but not the music. After unpausing and 1.1 s,
        // the one-second flat clip has ended while the looping placed clip plays on.
        Container.AudioController.PauseAllSounds();
        Assert.False(sounds.IsAudioClipCodePlaying(placed));
        Assert.True(Container.MusicPlayer.IsMusicClipCodePlaying(music));
        Container.AudioController.UnPauseAllSounds();
        FirstScene.Run(1.1f);
        Assert.False(sounds.IsAudioClipCodePlaying(flat));
        Assert.True(sounds.IsAudioClipCodePlaying(placed));
        // StopPlayingClip on the sound player also stops a music code, and Dispose then removes
        // every AudioSource.
        sounds.StopPlayingClip(music);
        Assert.False(Container.MusicPlayer.IsMusicClipCodePlaying(music));
        Container.AudioController.Dispose();
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());
    }

    [Fact]
    public void RightTorchKeyRunsItsLineCutsceneAndBurn()
    {
        Load();
        // Clicking the torches in the order A, C, B, D is taken as right: the deaf wall trigger
        // hides at once, and within 0.5 s the key line is typed.
        foreach (string torch in new[] { "torchA", "torchC", "torchB", "torchD" })
            Click(torch);
        Assert.False(Shown("deafWallTrigger"));
        FirstScene.Run(0.5f);
        Assert.Equal(Container.LanguageManager.GetTextValue("sp_room3_key1"), FinishTyping());
        // Ending the line starts the cutscene, holds the player and sets torchB's big burn. 5.3 s
        // later the burn is over, the player is free and the puzzle is done.
        Fire1();
        Assert.True(ThePlayer.CantMove);
        Assert.True(Get<Animator>("room3Cutscene").GetBool("start"));
        Assert.True(Get<Animator>("torchB").GetBool("bigBurn1"));
        Assert.True(Get<TorchRoom3IO>("torchB").isBurn);
        FirstScene.Run(5.3f);
        Assert.False(Get<TorchRoom3IO>("torchB").isBurn || ThePlayer.CantMove);
        Assert.True(Get<Room3Puzzle>("room3Puzzle").IsDone);
    }

    [Fact]
    public void RightItemsOnTheSlotsSolveRoomFour()
    {
        Load();
        // The skull on slot1 and then the bone on slot2 solve the room: the music stops and slot1
        // leaves the interactive layer at once.
        TakeItem("skull", KeyCode.Alpha1);
        Click("slot1");
        Key(KeyCode.Escape);
        TakeItem("bone", KeyCode.Alpha2);
        Container.GameManager.StartPlayRoom4Sound();
        Click("slot2");
        Assert.True(Get<Room4Puzzle>("room4Puzzle").puzzleDone);
        Assert.Equal("music -", Music);
        Assert.Equal(0, Find("slot1").layer);
        // The times add up: the left torch's light is on by 0.4 s, the ghost sound plays by 1.2 s,
        // the skeleton is set by 4.8 s and the room4 music is back by 12.2 s.
        FirstScene.Run(0.4f);
        Assert.True(Find("leftTorch").transform.FindChild("fireLight").gameObject.activeSelf);
        FirstScene.Run(0.8f);
        Assert.True(Playing("ghost"));
        FirstScene.Run(3.6f);
        Assert.True(Get<Animator>("skeleton").GetBool("puzzleDone"));
        FirstScene.Run(7.4f);
        Assert.Equal("music room4", Music);

        // In a Continue scene that only had LoadGame, slot1 is still on the interactive layer.
        // After FirstScene.Load, LoadGame and a frame it is on layer 0, so the solved state takes
        // hold once a frame runs.
        Container.SaveLoadManager.SaveGame();
        Load(sceneName: "Continue", freshSaves: false);
        Container.SaveLoadManager.LoadGame();
        Assert.Equal(Tags.ioLayer, Find("slot1").layer);
        FirstScene.Load("Continue", false);
        Container.SaveLoadManager.LoadGame();
        FirstScene.Frame();
        Assert.Equal(0, Find("slot1").layer);
    }

    [Fact]
    public void SequencePuzzleFiresOnceOnTheRightSequence()
    {
        Load();
        int fired = 0;
        Get<SequenceAppendPuzzle>("drawerLock").OnKeyCorrect.AddListener(() => fired++);
        // The seven symbols contain the right sequence, and the test expects the event to fire
        // once and the drawer panel to show.
        foreach (string symbol in new[] { "9", "3", "1", "2", "3", "1", "2" })
            Find("drawerLock").SendMessage("AppendSymbolToKey", symbol);
        Assert.Equal(1, fired);
        Assert.Equal(1f, Get<CanvasGroup>("DrawerPanel").alpha);
    }

    [Fact]
    public void IntroStartsTheTutorialAndTurningItOffFreesThePlayer()
    {
        // After about 6 s the intro hands over to tutorial part 0, with selecting locked. Pressing
        // D leads to part 1, where the player is held, and part 2 follows 5 s later with the note
        // on the default layer.
        Load(playIntroCutscene: true);
        FirstScene.Run(6.1f);
        Assert.True(Shown("tutorialPart0"));
        Assert.True(ThePlayer.CantSelectObjects);
        Key(KeyCode.D);
        FirstScene.Run(1.1f);
        Assert.True(Shown("tutorialPart1") && ThePlayer.CantMove);
        FirstScene.Run(5.1f);
        Assert.True(Shown("tutorialPart2"));
        Assert.Equal(Tags.defaultLayer, Find("note").layer);
        // Inspecting the mirror and leaving it moves on to part 3, and part 4 follows 3 s later.
        Click("mirror");
        Key(KeyCode.Escape);
        Assert.True(Shown("tutorialPart3"));
        FirstScene.Run(3.1f);
        Assert.True(Shown("tutorialPart4"));

        // Switching the tutorial off through its saved value and the update call frees the player,
        // hides the tutorial and the outlines, and puts the note back on the interactive layer.
        SavableValues.tutorialEnable.Value = false;
        Get<TutorialController>("Services").TutorialEnabledUpdated();
        Assert.False(ThePlayer.CantMove || ThePlayer.CantSelectObjects || Shown("tutorialPart4"));
        Assert.False(Find("door").transform.FindChild("outline").gameObject.activeSelf);
        Assert.Equal(Tags.ioLayer, Find("note").layer);
        Assert.Equal("music intro", Music);
    }

    [Fact]
    public void SpeechTriggerPlaysItsSoundThenItsLineOnce()
    {
        Load();
        // Entering room2 at x 40 plays the whisper at once. Its line is still empty at 1.7 s and
        // is typed by 1.8 s.
        Container.GameManager.SetRoom("room2", 40f);
        FirstScene.Frame();
        Assert.True(Playing("whisper"));
        FirstScene.Run(1.7f);
        Assert.Equal("", Line);
        FirstScene.Run(0.1f);
        Assert.Equal(Container.LanguageManager.GetTextValue("sp_room2_whisper"), FinishTyping());
        Assert.Equal("Narrator", Get<Text>("speakerName").text);
        // Leaving to x 33 and coming back replays neither the sound nor the line, so the queue
        // keeps a single entry.
        Container.GameManager.SetRoom("room2", 33f);
        FirstScene.Frame();
        Container.GameManager.SetRoom("room2", 40f);
        FirstScene.Frame();
        Assert.False(Playing("whisper"));
        Assert.Single(Container.DialogManager.dialogQueue);
    }

    [Fact]
    public void ShadowShowsAtTheTargetFacingAsThePlayerOnce()
    {
        Load();
        // With the player facing left, entering at x 43 shows the shadow at x 47 with an x scale
        // of -1, matching the player's facing. The shadow hides within 0.2 s and does not come
        // back on re-entry.
        ThePlayer.Flip();
        Container.GameManager.SetRoom("room2", 43f);
        FirstScene.Frame();
        Transform shadow = Get<ShadowSpawnTrigger>("shadowTrigger").shadow;
        Assert.True(shadow.gameObject.activeSelf);
        Assert.Equal(47f, shadow.position.x);
        Assert.Equal(-1f, shadow.localScale.x);
        FirstScene.Run(0.2f);
        Assert.False(shadow.gameObject.activeSelf);
        Container.GameManager.SetRoom("room2", 33f);
        FirstScene.Frame();
        Container.GameManager.SetRoom("room2", 43f);
        FirstScene.Frame();
        Assert.False(shadow.gameObject.activeSelf);
    }

    [Fact]
    public void TorchesLightForTheCameraAndTeaserTorchesOnTime()
    {
        Load();
        Assert.False(Shown("teaserTorch1"));
        // The room2 torch lights within 0.14 s of entering and stops burning once the player is
        // back in room1.
        Container.GameManager.SetRoom("room2", 40f);
        FirstScene.Run(0.14f);
        Assert.True(Find("torch").transform.FindChild("fireLight").gameObject.activeSelf);
        Assert.True(Get<Animator>("torch").GetBool("isBurn"));
        Container.GameManager.SetRoom("room1", 3f);
        FirstScene.Frame();
        Assert.False(Get<Animator>("torch").GetBool("isBurn"));
        // Teaser torch 1 shows 1.9 s after the return to room1, and 2 s later teaser torch 2 takes
        // its place.
        FirstScene.Run(1.9f);
        Assert.True(Shown("teaserTorch1") && !Shown("teaserTorch2"));
        FirstScene.Run(2f);
        Assert.False(Shown("teaserTorch1"));
        Assert.True(Shown("teaserTorch2"));
    }

    [Fact]
    public void RoomEventsReachTheirObjects()
    {
        Load();
        // Entering room4 wakes the victim. Animation events sent by name set the shadow and mirror
        // flags and hide the ghost, and InvokeEvent with room4PhotoEvent shows the photo.
        Container.GameManager.SetRoom("room4", 104f);
        FirstScene.Frame();
        Assert.True(Get<Animator>("victim").GetBool("isAwake"));
        Find("shadowController").SendMessage("StartMirror01Anim");
        Find("shadowController").SendMessage("BrokeMirror");
        Assert.True(Get<Animator>("shadowController").GetBool("mirror_01"));
        Assert.True(Get<Animator>("mirror").GetBool("broke"));
        Find("ghost").SendMessage("SetActiveFalse");
        Assert.False(Shown("ghost"));
        Find("Player").SendMessage("InvokeEvent", "room4PhotoEvent");
        Assert.True(Shown("photo"));

        // Making a second drawer current closes the first drawer's panel (alpha 0) and opens the
        // new one's (alpha 1).
        GameObject other = new GameObject("otherDrawer");
        DrawerController otherDrawer = other.AddComponent<DrawerController>();
        otherDrawer.canvasGroup = other.AddComponent<CanvasGroup>();
        ThePlayer.CurrentDrawerManager = Get<DrawerController>("drawer");
        ThePlayer.CurrentDrawerManager = otherDrawer;
        Assert.Equal(0f, Get<CanvasGroup>("DrawerPanel").alpha);
        Assert.Equal(1f, otherDrawer.canvasGroup.alpha);
    }
}
