using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    /// <summary>
    /// Reports 100 percent progress, which unlocks the achievement.
    /// </summary>
    public void GetAchiv(string id)
    {
        Social.ReportProgress(id, 100.0, success => { });
    }
}
