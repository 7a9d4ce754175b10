/*
 * Tracks the player and the rooms of the loaded scene, moves the player between rooms, and
 * switches background music. On Start and after each level load it finds the Player-tagged and
 * Room-tagged objects, picks a current room, enables music and runs setup for Main_menu and
 * Chapter_1. Saving stores the player's x position and current room name, and loading passes them
 * to SetRoom, which also applies the room's ambient lighting and step reverb.
 */
using UnityEngine;
 using System.Linq;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameManager : SaveLoadStaticMonoBehaviour
{
    public string greenlightURL;
    public string websiteURL;
    public string kickstarterURL;
    public string facebookURL;
    public string vkURL;
    public string currentRoomName;
    private Dictionary<string, RoomData> roomsDictionary = new Dictionary<string, RoomData>();
    [SerializeField]
    private Player player;

    public AudioClip menuAudioClip;
    public AudioClip introAudioClip;

    public AudioClip Room2AudioClip;
    public AudioClip Room3AudioClip;
    public AudioClip Room4AudioClip;

    public bool playIntroCutscene = true;

    public int currentMusicClipID = 0;


    /// <summary>
    /// Looks up the object tagged Player when none is cached; it still returns null if no such
    /// object exists.
    /// </summary>
    public Player Player
    {
        get
        {
            if(player != null)
                return player;
            else
            {
                AssignPlayer();
                return player;
            }
        }
        private set
        {
            player = value;
        }
    }


    int counter = 1;

    protected override void Start ()
    {
		OnLevelWasLoaded(0);
        base.Start();
    }

    public void AssignRooms()
    {
        var rooms = GameObject
            .FindGameObjectsWithTag("Room");

        // Rooms are keyed by object name, so two rooms with the same name make ToDictionary throw;
        // a room without RoomData is stored as null.
        roomsDictionary = rooms.OrderBy(x => x.name).ToDictionary(x => x.name, x => x.GetComponent<RoomData>());
    }

    public void SetRoom(string roomName, float playerXpos)
    {
        // An unknown room name is ignored, leaving the player and lighting unchanged.
        if (roomsDictionary.ContainsKey(roomName))
        {
            currentRoomName = roomName;

            RoomData roomData = roomsDictionary[currentRoomName];
            // Keeps the player's z and takes y from the room, so only x comes from the caller.
            Player.transform.position = new Vector3(playerXpos, roomData.playerYpos, Player.transform.position.z);
            RenderSettings.ambientIntensity = roomData.roomAmbientIntensity;
            RenderSettings.ambientLight = roomData.roomAmbientLight;
            Player.useReverbedSteps = roomData.useReverbedSteps;
        }
    }

    void Update()
    {
    }

	void OnLevelWasLoaded(int level)
	{	
		AssignPlayer();
		AssignRooms();
        // Starts in the first room of the dictionary, or in no room when the scene has no tagged
        // rooms.
        currentRoomName = roomsDictionary.Count > 0 ? roomsDictionary.First().Key : string.Empty;

		Container.AudioController.MusicEnabled = true;

        if (SceneManager.GetActiveScene().name == "Main_menu")
        {
            Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);
            currentMusicClipID = Container.MusicPlayer.PlayMusicClip(menuAudioClip, 0.4f);
        }

        if (SceneManager.GetActiveScene().name == "Chapter_1")
        {
            // Entering Chapter_1 clears the current game data and stops any music; when the
            // cutscene is skipped, intro music starts directly. An IntroCutscene must exist in the
            // scene.
            Container.SaveLoadManager.ClearCurrentGameData();
            Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);

            if (playIntroCutscene)
                FindObjectOfType<IntroCutscene>().StartIntroCutscene();
            else
            {
                FindObjectOfType<IntroCutscene>().SkipIntroCutscene();
                StartPlayIntroSound();
            }
        }
    }

    public override void OnSaveHandler()
    {
        Container.SaveLoadManager.SetFloat("GameManager.playerPositionX", Player.transform.position.x);        

        Container.SaveLoadManager.SetString("GameManager.currentRoomName", currentRoomName);
    }

    public override void OnLoadHandler()
    {
        // Falls back to the current x position and to room1 when no value was saved.
        float playerXpos = Container.SaveLoadManager.GetFloat("GameManager.playerPositionX", Player.transform.position.x);

        string roomName = Container.SaveLoadManager.GetString("GameManager.currentRoomName", "room1");

        SetRoom(roomName, playerXpos);
    }

    #region Music


    /// <summary>
    /// Each music method stops the clip whose id is in currentMusicClipID, then stores the id
    /// returned for the new clip so the next call can stop it.
    /// </summary>
    public void StartPlayIntroSound()
    {
        Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);
        currentMusicClipID = Container.MusicPlayer.PlayMusicClip(introAudioClip, 0.4f);
    }

    public void StartPlayRoom2Sound()
    {
        Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);
        currentMusicClipID = Container.MusicPlayer.PlayMusicClip(Room2AudioClip, 0.4f);
    }

    public void StartPlayRoom3Sound()
    {
        Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);
        currentMusicClipID = Container.MusicPlayer.PlayMusicClip(Room3AudioClip, 0.4f);
    }

    public void StartPlayRoom4Sound()
    {
        Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);
        currentMusicClipID = Container.MusicPlayer.PlayMusicClip(Room4AudioClip, 1f);
    }


    public void RestartIntroSound()
    {
        Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);
        currentMusicClipID = Container.MusicPlayer.PlayMusicClip(introAudioClip, 1f);
    }

    public void StopMusic()
    {
        Container.MusicPlayer.StopPlayingMusicClip(currentMusicClipID);
    }

    public void PauseMusic()
    {
        Container.MusicPlayer.PausePlayingClip(currentMusicClipID);
    }

    public void ResumeMusic()
    {
        Container.MusicPlayer.ResumeClipIfInPause(currentMusicClipID);
    }

    #endregion Music

    void AssignPlayer()
    {
        GameObject playerGO = GameObject.FindWithTag("Player");
        if (playerGO != null)
            player = playerGO.GetComponent<Player>();
    }

    /// <summary>
    /// Returns null when currentRoomName is not a room key, for example when the scene has no
    /// rooms.
    /// </summary>
    public RoomData.RoomBorders GetCurrentRoomBorders()
    {
        if(roomsDictionary.ContainsKey(currentRoomName))
        {
            return roomsDictionary[currentRoomName].roomBorders;
        }

        return null;
    }
}
