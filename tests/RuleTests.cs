/*
 * Checks the game's rules through the Play helpers. Every test starts with Load, which gives it a
 * fresh scene and its own temporary save folder. It then drives the game with clicks, keys, the
 * scroll axis and timed frame runs. Finally it reads back the typed line, animator flags, object
 * layers, the cursor, the music field of the status, or manager state.
 */
using System.Linq;
using InDaMansion;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules that the jobs rest on, and the faults mended in them.
/// </summary>
public class RuleTests
{
    [Fact]
    public void OrangeBoldSpansAppearWhole()
    {
        Load();
        const string span = "<color=orange><b>the key</b></color>";
        Container.DialogManager.AddANewLineToDialogQueue("Take " + span + " now");
        // Types the line over 40 frames. On every frame the text must either hold no "<" at all or
        // already hold the whole orange bold span, so a half-typed tag is never shown. After the
        // last frame the full line must be there.
        for (int frame = 0; frame < 40; frame++)
        {
            FirstScene.Frame();
            Assert.True(!Line.Contains("<") || Line.Contains(span), Line);
        }
        Assert.Equal("Take " + span + " now", Line);
    }

    [Fact]
    public void SecondTorchKeyRunsItsOwnLineAndBurn()
    {
        Load();
        // Clicks the torches in the order D, B, C, A. After half a second, the line that finishes
        // typing must be the localized "sp_room3_key2" text. The next Fire1 must set bigBurn2 on
        // torchA and leave bigBurn1 off.
        foreach (string torch in new[] { "torchD", "torchB", "torchC", "torchA" })
            Click(torch);
        FirstScene.Run(0.5f);
        Assert.Equal(Container.LanguageManager.GetTextValue("sp_room3_key2"), FinishTyping());
        Fire1();
        Assert.True(Get<Animator>("torchA").GetBool("bigBurn2"));
        Assert.False(Get<Animator>("torchA").GetBool("bigBurn1"));
    }

    [Fact]
    public void WrongTorchKeyClearsAndTorchesGoOutLater()
    {
        Load();
        // The order A, B, C, D is rejected. Straight after the fourth click, torchD still burns
        // and torchA is on layer 0. Half a second later the torches are out and torchA is back on
        // the io layer. The order A, C, B, D then solves the room.
        foreach (string torch in new[] { "torchA", "torchB", "torchC", "torchD" })
            Click(torch);
        Assert.True(Get<TorchRoom3IO>("torchD").isBurn);
        Assert.Equal(0, Find("torchA").layer);
        FirstScene.Run(0.5f);
        Assert.False(Get<TorchRoom3IO>("torchD").isBurn);
        Assert.Equal(Tags.ioLayer, Find("torchA").layer);
        foreach (string torch in new[] { "torchA", "torchC", "torchB", "torchD" })
            Click(torch);
        Assert.True(Get<Room3Puzzle>("room3Puzzle").IsDone);
    }

    [Fact]
    public void PuttingATorchOutUndoesItsLetter()
    {
        Load();
        // The second click on torchB puts it out and drops its letter. The clicks A, B, B, C, B, D
        // therefore count as A, C, B, D, which solves the puzzle and removes deafWallTrigger from
        // the scene.
        foreach (string torch in new[] { "torchA", "torchB", "torchB", "torchC", "torchB", "torchD" })
            Click(torch);
        Assert.True(Get<Room3Puzzle>("room3Puzzle").IsDone);
        Assert.False(Shown("deafWallTrigger"));
    }

    [Fact]
    public void TorchTakesOnlyItsItemWhileOut()
    {
        Load();
        // The bone is added before the rag is taken, and key 2 then holds the rag. The rag lights
        // torchA. Clicking the burning torch again shows the Cross cursor and keeps it lit.
        // Holding the bone with key 1 must not light torchB.
        Container.InventoryManager.AddItem(new Item { itemID = "bone", cursorTexture = new Texture2D(8, 8) });
        TakeItem("rag", KeyCode.Alpha2);
        Click("torchA");
        Assert.True(Get<TorchRoom3IO>("torchA").isBurn);
        Click("torchA");
        Assert.Equal("Cross", CursorName);
        Assert.True(Get<TorchRoom3IO>("torchA").isBurn);
        Key(KeyCode.Alpha1);
        Click("torchB");
        Assert.False(Get<TorchRoom3IO>("torchB").isBurn);
    }

    [Fact]
    public void LoadWithoutASaveKeepsTheDataAndMissingKeysFallBack()
    {
        Load();
        // The value is set before anything has been saved, and LoadGame with no save file must
        // keep it. Keys that were never set return the default passed in, both for floats and
        // bools.
        Container.SaveLoadManager.SetFloat("lever.angle", 0.25f);
        Container.SaveLoadManager.LoadGame();
        Assert.Equal(0.25f, Container.SaveLoadManager.GetFloat("lever.angle", 1f));
        Assert.Equal(1f, Container.SaveLoadManager.GetFloat("lever.height", 1f));
        Assert.True(Container.SaveLoadManager.GetBool("lever.pulled", true));
    }

    [Fact]
    public void UnknownAndZeroCodesAreIgnored()
    {
        Load();
        // Codes 0 and 999 are sent to the players and must change nothing. The music field, the
        // third " | " part of the status, still reads the intro.
        Container.SoundPlayer.StopPlayingClip(0);
        Container.MusicPlayer.PausePlayingClip(999);
        Container.SoundPlayer.SetSourcePositionTo(999, new Vector3(1f, 0f, 0f));
        Assert.False(Container.SoundPlayer.IsAudioClipCodePlaying(0));
        Assert.Equal("music intro", Music);
    }

    [Fact]
    public void InventoryScrollsWithinItsItemsKeepsTheHeldItemAndAnEmptySlotGivesNothing()
    {
        Load();
        // With an empty inventory, key 1 must give no item cursor. After five items are added,
        // scrolling down for 0.1 s puts "c" in the first slot while the held item stays "a".
        // Scrolling back up stops at "a" in the first slot, with "c" in the last slot. The axis is
        // reset to zero so later frames don't keep scrolling.
        Key(KeyCode.Alpha1);
        Assert.False(InventoryManager.itemCursor);
        foreach (string id in new[] { "a", "b", "c", "d", "e" })
            Container.InventoryManager.AddItem(new Item { itemID = id, cursorTexture = new Texture2D(8, 8) });
        Key(KeyCode.Alpha1);
        Input.SetAxis("Mouse ScrollWheel", -1f);
        FirstScene.Run(0.1f);
        Assert.Equal("c", Container.InventoryManager.slots[0].CurrentItem.itemID);
        Assert.Equal("a", InventoryManager.from.CurrentItem.itemID);
        Input.SetAxis("Mouse ScrollWheel", 1f);
        FirstScene.Run(0.1f);
        Input.SetAxis("Mouse ScrollWheel", 0f);
        Assert.Equal("a", Container.InventoryManager.slots[0].CurrentItem.itemID);
        Assert.Equal("c", Container.InventoryManager.slots.Last().CurrentItem.itemID);
    }

    [Fact]
    public void LampTutorialShowsPartNineAndEndsOnF()
    {
        Load();
        TutorialController tutorial = Get<TutorialController>("Services");
        // Part nine stays shown on the frame that reads F and is gone within the next 0.3 s.
        tutorial.StartLampTutorial();
        Assert.True(Shown("tutorialPart9"));
        Key(KeyCode.F);
        Assert.True(Shown("tutorialPart9"));
        FirstScene.Run(0.3f);
        Assert.False(Shown("tutorialPart9"));
    }

    [Fact]
    public void ObjectsOnTheNoTurnLayerDoNotTurnThePlayer()
    {
        Load();
        // Moves the note onto the no-turn layer. The player stands at x 9.5 and clicks the note,
        // and must inspect it while still facing right.
        Find("note").layer = Tags.nrioLayer;
        Click("note", 9.5f);
        Assert.True(ThePlayer.FacingRight);
        Assert.True(ThePlayer.IsInspecting);
    }

    [Fact]
    public void ScaledRoomGetsItsTrueBorders()
    {
        Load();
        // The sprite is 1000 px at 100 px per unit, so 10 units wide. The x scale of 2 makes it 20
        // units, and centred at 200 that gives borders of 190 to 210.
        GameObject hall = new GameObject("hall") { tag = Tags.room };
        hall.transform.position = new Vector3(200f, 0f, 0f);
        hall.transform.localScale = new Vector3(2f, 1f, 1f);
        hall.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(1000, 600), new Rect(0f, 0f, 1000f, 600f), new Vector2(0.5f, 0.5f), 100f);
        hall.AddComponent<BoxCollider2D>();
        hall.AddComponent<RoomData>();
        Container.GameManager.AssignRooms();
        Container.GameManager.SetRoom("hall", 200f);
        Assert.Equal(190f, Container.GameManager.GetCurrentRoomBorders().minX);
        Assert.Equal(210f, Container.GameManager.GetCurrentRoomBorders().maxX);
    }

    [Fact]
    public void TorchPassedInUnderATenthOfASecondStaysDark()
    {
        Load();
        // The player stays in room2 for only 0.04 s before returning to room1. After 0.2 s more,
        // the torch's fire light and its burn flag must still be off.
        Container.GameManager.SetRoom("room2", 40f);
        FirstScene.Run(0.04f);
        Container.GameManager.SetRoom("room1", 3f);
        FirstScene.Run(0.2f);
        Assert.False(Find("torch").transform.FindChild("fireLight").gameObject.activeSelf);
        Assert.False(Get<Animator>("torch").GetBool("isBurn"));
    }

    [Fact]
    public void StopMusicStopsTheRestartedIntro()
    {
        Load();
        // RestartIntroSound must set the music to the intro, and StopMusic must then clear it to
        // "-".
        Container.GameManager.RestartIntroSound();
        Assert.Equal("music intro", Music);
        Container.GameManager.StopMusic();
        Assert.Equal("music -", Music);
    }
}
