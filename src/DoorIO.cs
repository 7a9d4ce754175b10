/// <summary>
/// A door: a click puts the player into the target room at its x.
/// </summary>
public class DoorIO : InteractiveObject, IMove
{
    public string targetRoomName;
    public float targetX;

    public void Move()
    {
        Container.GameManager.SetRoom(targetRoomName, targetX);
    }
}
