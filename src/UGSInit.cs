/*
 * Raises UGSInitComplete with true on the first Update only, then never again; Start does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class UGSInit : MonoBehaviour
{
    public event UnityAction<bool> UGSInitComplete;
    private bool dispatched = false;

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
