using UnityEngine;

namespace InDaMansion
{
    /// <summary>
    /// Room 3's cutscene: the player is held still while it plays.
    /// </summary>
    public class Room3Cutscene : MonoBehaviour
    {
        public float duration = 5f;

        public void StartRoom3Cutscene()
        {
            Container.GameManager.Player.CantMove = true;
            GetComponent<Animator>().SetTrigger("start");
            Invoke("EndRoom3Cutscene", duration);
        }

        void EndRoom3Cutscene()
        {
            Container.GameManager.Player.CantMove = false;
        }
    }
}
