/*
 * Plays the puzzle-done animation by setting the puzzleDone trigger on this object's Animator.
 */
using UnityEngine;

namespace InDaMansion
{
    /// <summary>
    /// Room 4's skeleton.
    /// </summary>
    public class SkeletonIO : MonoBehaviour
    {
        public void PlayPuzzleDoneAnim()
        {
            GetComponent<Animator>().SetTrigger("puzzleDone");
        }
    }
}
