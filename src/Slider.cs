using UnityEngine;

/// <summary>
/// Swipes the menu between its screens.
/// </summary>
public class Slider : MonoBehaviour
{
    public GameObject[] screens;
    public GameObject shopScreen;

    public void ShopOn()
    {
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(false);
        }
        shopScreen.SetActive(true);
    }
}
