/*
 * Raises UGSInitComplete with true once, on the first Update, so listeners subscribed in Start
 * still receive it.
 */
using UnityEngine;
using UnityEngine.Events;

public class UGSInit : MonoBehaviour
{
    public event UnityAction<bool> UGSInitComplete;
    private bool dispatched;
    public async void Start()
    {
    }
    private void Update()
    {
        if (!dispatched)
        {
            dispatched = true;
            UGSInitComplete?.Invoke(true);
        }
    }
}
