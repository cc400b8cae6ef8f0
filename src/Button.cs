/*
 * Drives the menu and stat-rolling screens. Play, Menu and Next3 load scenes by build index, while
 * Next, Next2, TuTo and OffTuTo switch between canvases. Each stat button draws a random value
 * through Gacha, shows it and saves it to PlayerPrefs under keys such as hp1 or luck2. Character1
 * and Character2 save a portrait number under char1 and char2, and Controler and Final read all
 * these keys back in later scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Button : MonoBehaviour
{
    public Text hp1, atk1, acc1, luck1, hp2, atk2, acc2, luck2;
    public GameObject char1, char2, char3, char4, char5, char6;
    public GameObject canvas1, canvas2, canvas3;
    public GameObject tuto;

    public void Out()
    {
        Application.Quit();
    }

    public void Play()
    {
        SceneManager.LoadScene(1);
    }

    public void Menu()
    {
        SceneManager.LoadScene(0);
    }

    public void Next()
    {
        canvas1.SetActive(false);
        canvas2.SetActive(true);
    }

    public void Next2()
    {
        canvas2.SetActive(false);
        canvas3.SetActive(true);
    }

    public void Next3()
    {
        SceneManager.LoadScene(2);
    }

    public void HP1()
    {
        Gacha(5000, hp1, "hp1");
    }

    public void ATK1()
    {
        Gacha(1000, atk1, "atk1");
    }

    public void ACC1()
    {
        Gacha(50, acc1, "acc1");
    }

    public void LUCK1()
    {
        Gacha(50, luck1, "luck1");
    }

    public void Character1()
    {
        // Random.Range with int bounds excludes the upper bound, so i is 1 to 6 and exactly one of
        // the six checks matches; Controler and Final turn the saved number back into a portrait
        // index.
        int i = Random.Range(1, 7);
        if (i == 1)
        {
            char1.SetActive(true);
        }
        if (i == 2)
        {
            char2.SetActive(true);
        }
        if (i == 3)
        {
            char3.SetActive(true);
        }
        if (i == 4)
        {
            char4.SetActive(true);
        }
        if (i == 5)
        {
            char5.SetActive(true);
        }
        if (i == 6)
        {
            char6.SetActive(true);
        }
        PlayerPrefs.SetInt("char1", i);
    }

    public void Character2()
    {
        int i = Random.Range(1, 7);
        if (i == 1)
        {
            char1.SetActive(true);
        }
        if (i == 2)
        {
            char2.SetActive(true);
        }
        if (i == 3)
        {
            char3.SetActive(true);
        }
        if (i == 4)
        {
            char4.SetActive(true);
        }
        if (i == 5)
        {
            char5.SetActive(true);
        }
        if (i == 6)
        {
            char6.SetActive(true);
        }
        PlayerPrefs.SetInt("char2", i);
    }

    public void HP2()
    {
        Gacha(5000, hp2, "hp2");
    }

    public void ATK2()
    {
        Gacha(1000, atk2, "atk2");
    }

    public void ACC2()
    {
        Gacha(50, acc2, "acc2");
    }

    public void LUCK2()
    {
        Gacha(50, luck2, "luck2");
    }

    /// <summary>
    /// The upper bound is exclusive, so max 5000 yields 1 to 4999 and max 50 yields 1 to 49; the
    /// same value goes to the label and to PlayerPrefs key pp.
    /// </summary>
    public void Gacha(int max, Text tb, string pp)
    {
        int i = Random.Range(1, max);
        tb.text = i.ToString();
        PlayerPrefs.SetInt(pp, i);
    }
    
    public void Hidden()
    {
        // Deactivates the object this script sits on, not one of the referenced objects.
        gameObject.SetActive(false);
    }
    public void TuTo()
    {
        tuto.SetActive(true);
        canvas1.SetActive(false);
    }
    public void OffTuTo()
    {
        canvas1.SetActive(true);
        tuto.SetActive(false);
    }
}
