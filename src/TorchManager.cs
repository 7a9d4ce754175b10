using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serializable so the list of torches can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class TeaserTorch
{
    /// <summary>
    /// The torch.
    /// </summary>
    public GameObject torchGO;

    /// <summary>
    /// The time from game start when torch is on.
    /// </summary>
    public float onTime;

    /// <summary>
    /// The time from game start when torch is off.
    /// </summary>
    public float offTime;
}

/// <summary>
/// Torch manager.
/// </summary>
public class TorchManager : MonoBehaviour
{
    public List<TeaserTorch> torches;

    ///<summary>
    /// At start turn off all torches and after start a coroutines that set turn on and off for torches with time.
    ///</summary>
    void Start()
    {
        foreach (TeaserTorch item in torches)
        {
            // Every torch starts hidden, so a torch shows only between onTime and offTime.
            item.torchGO.SetActive(false);
            // Both coroutines count from Start; with onTime 2 and offTime 5 the torch shows from 2
            // to 5 seconds.
            StartCoroutine(SetActiveTorch(item, true, item.onTime));
            // If offTime is less than or equal to onTime, the torch can end up on and stay on.
            StartCoroutine(SetActiveTorch(item, false, item.offTime));
        }
    }

    ///<summary>
    /// Turn light of torch on or off with time.
    ///</summary>
    private IEnumerator SetActiveTorch(TeaserTorch torch, bool val, float timeFromStart)
    {
        yield return new WaitForSeconds(timeFromStart);
        torch.torchGO.SetActive(val);
    }
}
