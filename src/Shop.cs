/*
 * Switches between five shop panels so that only one is visible at a time. Each On method first
 * calls OffAll, which deactivates all five panels, and then activates its own. OffAll is public
 * too, so it can close every panel without opening another.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    public GameObject PanelClass;
    public GameObject PanelPerks;
    public GameObject PanelStreak;
    public GameObject PanelCoin;
    public GameObject PanelGem;

    public void OnClass()
    {
        OffAll();
        PanelClass.SetActive(true);
    }

    public void OnPerks()
    {
        OffAll();
        PanelPerks.SetActive(true);
    }

    public void OnGems()
    {
        OffAll();
        PanelGem.SetActive(true);
    }

    public void OnCoin()
    {
        OffAll();
        PanelCoin.SetActive(true);
    }

    public void OnStreak()
    {
        OffAll();
        PanelStreak.SetActive(true);
    }

    public void OffAll()
    {
        PanelGem.SetActive(false);
        PanelCoin.SetActive(false);
        PanelStreak.SetActive(false);
        PanelPerks.SetActive(false);
        PanelClass.SetActive(false);
    }
}
