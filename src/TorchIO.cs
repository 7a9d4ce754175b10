using UnityEngine;

namespace InDaMansion
{
    /// <summary>
    /// A torch that a puzzle lights.
    /// </summary>
    public class TorchIO : MonoBehaviour
    {
        public void SetLight(bool value)
        {
            transform.FindChild("fireLight").gameObject.SetActive(value);
            GetComponent<Animator>().SetBool("isBurn", value);
        }
    }
}
