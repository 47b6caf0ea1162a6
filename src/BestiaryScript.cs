/*
 * Shows one sprite at a time from a looping list of bestiary pages. Each time the object is
 * enabled it goes back to the first page, and paging forward or back plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BestiaryPage
{
    public Sprite bestiaryImage;
}

public class BestiaryScript : MonoBehaviour
{
    public BestiaryPage[] pages;

    public int currentIndex = 0;

    public Image bestiaryImage;

    public void OnEnable()
    {
        currentIndex = 0;
        // This reads pages[0] directly, so the pages array needs at least one entry.
        bestiaryImage.sprite = pages[0].bestiaryImage;
    }

    public void NextPage()
    {
        currentIndex++;
        // Stepping past the last page wraps to the first: with three pages, index 2 becomes 3 and
        // then 0.
        if(currentIndex == pages.Length) 
        {
            currentIndex = 0;
        }
        bestiaryImage.sprite = pages[currentIndex].bestiaryImage;
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
    }

    public void PreviousPage()
    {
        currentIndex--;
        if(currentIndex == -1)
        {
            currentIndex = pages.Length - 1;
        }
        bestiaryImage.sprite = pages[currentIndex].bestiaryImage;
        GameObject.Find("AudioManager").GetComponent<AudioManager>().Play("menu_click_1");
    }
}
