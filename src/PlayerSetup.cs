using UnityEngine;
using UnityEngine.Networking;

public class PlayerSetup : NetworkBehaviour
{
    public Behaviour[] offComponet;

    /// <summary>
    /// Every physics step, the listed behaviours are turned off on players that are not local.
    /// </summary>
    void FixedUpdate()
    {
        if(!isLocalPlayer)
        {
            for (int i = 0; i < offComponet.Length; i++)
            {
                offComponet[i].enabled = false;
            }
        }
    }
}
