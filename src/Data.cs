/*
 * Holds the battle state that Controler reads and writes: turn, each player's stats, labels,
 * portraits, the skill panel and its three skill arrays, and the log.
 */
using UnityEngine;
using UnityEngine.UI;
public class Data : MonoBehaviour
{
    public int turn;
    public int maxhp1;
    public int maxhp2;
    public int hp1;
    public int hp2;
    public int atk1;
    public int atk2;
    public int acc1;
    public int acc2;
    public int luck1;
    public int luck2;
    public GameObject[] characters;
    public Text[] texts;
    public GameObject panel;
    public GameObject[] skill1;
    public GameObject[] skill2;
    public GameObject[] skill3;
    public Text tb;
}
