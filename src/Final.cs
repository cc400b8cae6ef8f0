/*
 * Shows the saved stats and chosen portraits when its scene starts, reading the same PlayerPrefs
 * keys Button writes.
 */
using UnityEngine;
using UnityEngine.UI;
public class Final : MonoBehaviour
{
    public GameObject[] characters;
    public Text[] texts;
    private void Awake()
    {
        texts[0].text = PlayerPrefs.GetInt("hp1").ToString();
        texts[1].text = PlayerPrefs.GetInt("atk1").ToString();
        texts[2].text = PlayerPrefs.GetInt("acc1").ToString();
        texts[3].text = PlayerPrefs.GetInt("luck1").ToString();
        texts[4].text = PlayerPrefs.GetInt("hp2").ToString();
        texts[5].text = PlayerPrefs.GetInt("atk2").ToString();
        texts[6].text = PlayerPrefs.GetInt("acc2").ToString();
        texts[7].text = PlayerPrefs.GetInt("luck2").ToString();
        // Same layout as in Controler: char1 picks entries 0 to 5 and char2 picks 6 to 11, so both
        // keys must hold 1 to 6.
        characters[PlayerPrefs.GetInt("char1") - 1].SetActive(true);
        characters[PlayerPrefs.GetInt("char2") + 5].SetActive(true);
    }
}
