/*
 * Drives one perk card: the card is hidden until the saved GlobalNumberPerks count reaches
 * numberPearks, and opening it fills a shared detail panel with the perk's data and rarity
 * colours. The panel's button shows Buy or Select from a saved per-perk flag, and SelectPearks
 * acts on that label, either switching to the shop or saving the perk's index and reloading the
 * scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Peark : MonoBehaviour
{
    /// <summary>
    /// Read only when buying: entries 0 and 1 are shown and entry 2 is hidden, so it needs at least
    /// three elements.
    /// </summary>
    public GameObject[] gameObjectsPanels;
    /// <summary>
    /// Unlock threshold compared against the saved GlobalNumberPerks; with a threshold of 3 and a
    /// saved count of 2, the card is hidden and OpenPanelPearks does nothing.
    /// </summary>
    public int numberPearks;

    public int level;
    public int countPeark;
    public string name;
    public string rare;
    public Sprite icon;

    public GameObject Select;
    public GameObject PanelPearks;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI rareText;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI countPearkText;
    public Image iconImage;

    public GameObject ChangeColorCard;
    public GameObject[] ChangeColorObjects;

    void Start()
    {
        // Checked only once at start; nothing in this class re-enables the card later.
        if (PlayerPrefs.GetInt("GlobalNumberPerks") < numberPearks)
        {
            gameObject.SetActive(false);
        }
    }
    public void OpenPanelPearks()
    {
        if (PlayerPrefs.GetInt("GlobalNumberPerks") >= numberPearks)
        {
            PanelPearks.SetActive(true);
            nameText.GetComponent<TextMeshProUGUI>().text = name;
            levelText.GetComponent<TextMeshProUGUI>().text = "Level: " + level;
            countPearkText.GetComponent<TextMeshProUGUI>().text = "Started " + name + ": " + countPeark;
            rareText.GetComponent<TextMeshProUGUI>().text = "Rare: " + rare;
            iconImage.GetComponent<Image>().sprite = icon;
            // The ownership flag is read using the name just written to nameText as its key: 0
            // gives a yellow Buy button, 1 an active green Select button, and any other value
            // leaves the button as the last card set it.
            if (PlayerPrefs.GetInt("GlobalNumberPerks") >= numberPearks && PlayerPrefs.GetInt(nameText.GetComponent<TextMeshProUGUI>().text) == 0)
            {
                Select.GetComponentInChildren<TextMeshProUGUI>().text = "Buy";
                Select.GetComponent<Image>().color = Color.yellow;
            }
            else if (PlayerPrefs.GetInt("GlobalNumberPerks") >= numberPearks && PlayerPrefs.GetInt(nameText.GetComponent<TextMeshProUGUI>().text) == 1)
            {
                Select.GetComponentInChildren<TextMeshProUGUI>().text = "Select";
                Select.SetActive(true);
                Select.GetComponent<Image>().color = Color.green;
            }
            // An unlisted rarity string keeps both colours from the previously opened card; for
            // example "Rare" sets the card red and the accents to (0, 240, 255).
            if(rare == "None")
            {
                ChangeColorCard.GetComponent<Image>().color = new Color32(200, 200, 200, 255);
                for(int i=0;i<ChangeColorObjects.Length;i++)
                {
                    ChangeColorObjects[i].GetComponent<Image>().color = new Color32(200, 200, 200, 255);
                }
            }
            if(rare == "Blue")
            {
                ChangeColorCard.GetComponent<Image>().color = new Color32(0, 240, 255, 255);
                for(int i=0;i<ChangeColorObjects.Length;i++)
                {
                    ChangeColorObjects[i].GetComponent<Image>().color = new Color32(200, 200, 200, 255);
                }
            }
            if(rare == "Rare")
            {
                ChangeColorCard.GetComponent<Image>().color = Color.red;
                for(int i=0;i<ChangeColorObjects.Length;i++)
                {
                    ChangeColorObjects[i].GetComponent<Image>().color = new Color32(0, 240, 255, 255);
                }
            }
            if(rare == "Medium")
            {
                ChangeColorCard.GetComponent<Image>().color = new Color32(255, 145, 0, 255);
                for(int i=0;i<ChangeColorObjects.Length;i++)
                {
                    ChangeColorObjects[i].GetComponent<Image>().color = Color.red;
                }
            }
            if(rare == "Well")
            {
                ChangeColorCard.GetComponent<Image>().color = new Color32(255, 255, 0, 255);
                for(int i=0;i<ChangeColorObjects.Length;i++)
                {
                    ChangeColorObjects[i].GetComponent<Image>().color = new Color32(255, 145, 0, 255);
                }
            }
        }
    }
    public void SelectPearks()
    {
        // Branches on the button's visible label, not on saved data, so it relies on
        // OpenPanelPearks having set that label first.
        if (Select.GetComponentInChildren<TextMeshProUGUI>().text == "Buy")
        {
            // No saved values change in this branch: it calls OffAll on the Main Camera's Shop,
            // swaps the panels, closes this panel and calls ShopOn on PanelSwipe.
            GameObject.Find("Main Camera").GetComponent<Shop>().OffAll();
            gameObjectsPanels[0].SetActive(true);
            gameObjectsPanels[1].SetActive(true);
            gameObjectsPanels[2].SetActive(false);
            PanelPearks.SetActive(false);
            GameObject.Find("PanelSwipe").GetComponent<Slider>().ShopOn();
            Select.GetComponent<Image>().color = Color.green;
        }
        else if(Select.GetComponentInChildren<TextMeshProUGUI>().text == "Select")
        {
            // Each known name maps to a fixed index from 1 to 5 in SelectNumberPerks, saved only
            // if that perk's own flag is 1; PlatformBoost also reports an achievement through
            // ButtonClick.
            if(nameText.GetComponent<TextMeshProUGUI>().text == "PlatformBoost" && PlayerPrefs.GetInt("PlatformBoost") == 1)
            {
                PlayerPrefs.SetInt("SelectNumberPerks", 1);
                GameObject.Find("Main Camera").GetComponent<ButtonClick>().GetAchiv("ACHIEVEMENT_ID_PLACEHOLDER");
            }
            if(nameText.GetComponent<TextMeshProUGUI>().text == "SpeedBoost" && PlayerPrefs.GetInt("SpeedBoost") == 1)
            {
                PlayerPrefs.SetInt("SelectNumberPerks", 2);
            }
            if(nameText.GetComponent<TextMeshProUGUI>().text == "JumpBoost" && PlayerPrefs.GetInt("JumpBoost") == 1)
            {
                PlayerPrefs.SetInt("SelectNumberPerks", 3);
            }
            if(nameText.GetComponent<TextMeshProUGUI>().text == "TimeBoost" && PlayerPrefs.GetInt("TimeBoost") == 1)
            {
                PlayerPrefs.SetInt("SelectNumberPerks", 4);
            }
            if(nameText.GetComponent<TextMeshProUGUI>().text == "FlyBoost" && PlayerPrefs.GetInt("FlyBoost") == 1)
            {
                PlayerPrefs.SetInt("SelectNumberPerks", 5);
            }
            // The reload runs even when no name matched, in which case SelectNumberPerks keeps its
            // old value.
            SceneManager.LoadScene(Application.loadedLevel);   
        }
        Select.GetComponent<Image>().color = Color.green;
    }
    public void ClosePanelPeaks()
    {
        PanelPearks.SetActive(false);
    }
}
