using UnityEngine;

/// <summary>
/// The intro: the player is held still while the mansion intro plays, then the tutorial starts.
/// </summary>
public class IntroCutscene : MonoBehaviour
{
    public float duration = 6f;
    public TutorialController tutorialController;

    public void StartIntroCutscene()
    {
        Container.GameManager.Player.CantMove = true;
        Container.GameManager.Player.SetMansionIntro();
        Invoke("EndIntroCutscene", duration);
    }

    public void SkipIntroCutscene()
    {
        Container.GameManager.Player.CantMove = false;
    }

    void EndIntroCutscene()
    {
        Container.GameManager.Player.CantMove = false;
        tutorialController.StartTutorial();
    }
}
