/*
 * Gives the object one of seven random colours and renames it to the matching entry in name. When
 * it overlaps a Destroy-tagged object with a different name, it hides for 3 s and picks a new
 * colour before reappearing.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
    public Color[] color;
    public string[] name;

    void Start()
    {
        ChangeColor();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Destroy" && other.gameObject.name != gameObject.name)
        {
            Invoke("On", 3);
            gameObject.SetActive(false);
        }
    }


    private void ChangeColor()
    {
        int random = Random.Range(0, 7);

        GetComponent<Renderer>().material.color = color[random];
        gameObject.name = name[random];
    }

    public void On()
    {
        ChangeColor();
        gameObject.SetActive(true);
    }
}
