/*
 * Shows a map info panel: OpenPanelMap activates PanelMap and writes level, size, xScore,
 * BlockScale, TimeSpeed and SpeedChangeColor into their labels with fixed prefixes, and
 * ClosePanelMap hides it again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class Map : MonoBehaviour
{
    public int level;
    public string size;
    public int xScore;
    public string BlockScale;
    public float TimeSpeed;
    public float SpeedChangeColor;
    public GameObject PanelMap;
    public TextMeshProUGUI SizeText;
    public TextMeshProUGUI LevelText;
    public TextMeshProUGUI xScoreText;
    public TextMeshProUGUI BlockScaleText;
    public TextMeshProUGUI TimeSpeedText;
    public TextMeshProUGUI SpeedChangeColorText;
    public void OpenPanelMap()
    {
        PanelMap.SetActive(true);
        // Labels are filled only when the panel opens, so field changes made while it is open show
        // after reopening; floats use default string conversion, e.g. a TimeSpeed of 1.5 gives
        // "TimeSpeed: 1.5".
        LevelText.GetComponent<TextMeshProUGUI>().text = "Level: " + level;
        SizeText.GetComponent<TextMeshProUGUI>().text = "Size: " + size;
        xScoreText.GetComponent<TextMeshProUGUI>().text = "xScore: " + xScore;
        BlockScaleText.GetComponent<TextMeshProUGUI>().text = "BlockScale: " + BlockScale;
        TimeSpeedText.GetComponent<TextMeshProUGUI>().text = "TimeSpeed: " + TimeSpeed;
        SpeedChangeColorText.GetComponent<TextMeshProUGUI>().text = "SpeedChangeColor: " + SpeedChangeColor;
    }
    public void ClosePanelMap()
    {
        PanelMap.SetActive(false);
    }
}
