/*
 * Runs the turn-based battle between two players whose stats come from the PlayerPrefs keys that
 * Button writes. Awake copies those values into the shared Data component, which every method
 * reads and changes. Each Next call lets the player in d.turn attack and refreshes the labels. It
 * may then open the skill panel through a luck roll for the defender, and afterwards either
 * declares a winner or swaps the turn. Every skill method applies its effect, logs it to d.tb,
 * then calls UpdateStatus and ResetSkill and hides the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Controler : MonoBehaviour
{
    /// <summary>
    /// Shared battle state; Awake uses it at once, so it must be assigned in the Inspector.
    /// </summary>
    public Data d;

    private void Awake()
    {
        d.turn = 1;
        d.texts[0].text = PlayerPrefs.GetInt("hp1").ToString();
        d.texts[1].text = PlayerPrefs.GetInt("atk1").ToString();
        d.texts[2].text = PlayerPrefs.GetInt("acc1").ToString();
        d.texts[3].text = PlayerPrefs.GetInt("luck1").ToString();
        d.texts[4].text = PlayerPrefs.GetInt("hp2").ToString();
        d.texts[5].text = PlayerPrefs.GetInt("atk2").ToString();
        d.texts[6].text = PlayerPrefs.GetInt("acc2").ToString();
        d.texts[7].text = PlayerPrefs.GetInt("luck2").ToString();
        // Button saves char1 and char2 as 1 to 6, so char1 - 1 selects entries 0 to 5 and char2 +
        // 5 selects 6 to 11: the array holds player 1's six portraits, then player 2's.
        d.characters[PlayerPrefs.GetInt("char1") - 1].SetActive(true);
        d.characters[PlayerPrefs.GetInt("char2") + 5].SetActive(true);
        // Both players start at full health; maxhp1 and maxhp2 are kept so Pray can restore them
        // later.
        d.maxhp1 = PlayerPrefs.GetInt("hp1");
        d.hp1 = d.maxhp1;
        d.atk1 = PlayerPrefs.GetInt("atk1");
        d.acc1 = PlayerPrefs.GetInt("acc1");
        d.luck1 = PlayerPrefs.GetInt("luck1");
        d.maxhp2 = PlayerPrefs.GetInt("hp2");
        d.hp2 = d.maxhp2;
        d.atk2 = PlayerPrefs.GetInt("atk2");
        d.acc2 = PlayerPrefs.GetInt("acc2");
        d.luck2 = PlayerPrefs.GetInt("luck2");
    }

    public void SwapTurn()
    {
        if (d.turn == 1)
        {
            d.turn = 2;
        }
        else
        {
            d.turn = 1;
        }
    }

    /// <summary>
    /// Maps a roll of 1 to 115 onto exactly one of fifteen entries, so each array needs at least
    /// fifteen. The bands differ in width: 13 to 35 covers 23 values for skill[5], about a fifth of
    /// the range, while 100 alone gives skill[0]. For example, ran 40 falls in 36 to 42 and
    /// activates skill[6]. A value outside 1 to 115 activates nothing.
    /// </summary>
    public void RandomSkill(GameObject[] skill, int ran)
    {
        if (ran == 100)
        {
            skill[0].SetActive(true);
        }
        else if (ran >= 1 && ran <= 3)
        {
            skill[1].SetActive(true);
        }
        else if (ran >= 4 && ran <= 6)
        {
            skill[2].SetActive(true);
        }
        else if (ran >= 7 && ran <= 9)
        {
            skill[3].SetActive(true);
        }
        else if (ran >= 10 && ran <= 12)
        {
            skill[4].SetActive(true);
        }
        else if (ran >= 13 && ran <= 35)
        {
            skill[5].SetActive(true);
        }
        else if (ran >= 36 && ran <= 42)
        {
            skill[6].SetActive(true);
        }
        else if (ran >= 43 && ran <= 50)
        {
            skill[7].SetActive(true);
        }
        else if (ran >= 51 && ran <= 62)
        {
            skill[8].SetActive(true);
        }
        else if (ran >= 63 && ran <= 74)
        {
            skill[9].SetActive(true);
        }
        else if (ran >= 75 && ran <= 86)
        {
            skill[10].SetActive(true);
        }
        else if (ran >= 87 && ran <= 99)
        {
            skill[11].SetActive(true);
        }
        else if (ran >= 101 && ran <= 105)
        {
            skill[12].SetActive(true);
        }
        else if (ran >= 106 && ran <= 110)
        {
            skill[13].SetActive(true);
        }
        else if (ran >= 111 && ran <= 115)
        {
            skill[14].SetActive(true);
        }
    }

    /// <summary>
    /// Draws n from 1 to 100, so acc acts as a hit chance in percent: acc 30 hits on 30 of the 100
    /// values, and acc 100 or more always hits. On a hit, the health passed by ref drops by atks,
    /// and e, the defender's number, goes into the log.
    /// </summary>
    public void Battle(int acc, ref int hpe, int atks, int e)
    {
        int n = Random.Range(1, 101);
        if (n >= 1 && n <= acc)
        {
            hpe = hpe - atks;
            d.tb.text += "Player " + e + " Lost " + atks + " HP\n";
        }
    }

    public void Menu()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Shows current health, not maximum; labels 0 to 3 belong to player 1 and 4 to 7 to player 2,
    /// the same layout Awake fills.
    /// </summary>
    public void UpdateStatus()
    {
        d.texts[0].text = d.hp1.ToString();
        d.texts[1].text = d.atk1.ToString();
        d.texts[2].text = d.acc1.ToString();
        d.texts[3].text = d.luck1.ToString();
        d.texts[4].text = d.hp2.ToString();
        d.texts[5].text = d.atk2.ToString();
        d.texts[6].text = d.acc2.ToString();
        d.texts[7].text = d.luck2.ToString();
    }

    /// <summary>
    /// Next passes the defender's luck, used as a percent chance as in Battle: luck 50 opens the
    /// panel on half of the rolls. On success, each of the three skill arrays gets its own
    /// independent roll, so three skills show at once.
    /// </summary>
    public void Gacha(int luck)
    {
        int s = Random.Range(1, 101);
        if (s >= 1 && s <= luck)
        {
            d.panel.SetActive(true);
            RandomSkill(d.skill1, Random.Range(1, 116));
            RandomSkill(d.skill2, Random.Range(1, 116));
            RandomSkill(d.skill3, Random.Range(1, 116));
        }
    }

    /// <summary>
    /// Each call is one attack. The log is replaced, not appended to, so it shows only this turn
    /// plus any skill messages added before the next call.
    /// </summary>
    public void Next()
    {
        switch (d.turn)
        {
            case 1:
                d.tb.text = "Turn 12:\n";
                Battle(d.acc1, ref d.hp2, d.atk1, 2);
                UpdateStatus();
                // Gacha runs before SwapTurn, so by the time a panel button can be clicked, d.turn
                // already names the defender whose luck opened the panel, and the skill methods'
                // d.turn checks favour that player. Health of exactly 0 still counts as alive here
                // and below.
                if (d.hp2 >= 0)
                {
                    Gacha(d.luck2);
                }

                // The break skips SwapTurn, leaving d.turn on the attacker while the return to the
                // menu is pending.
                if (d.hp2 < 0)
                {
                    d.tb.text += "Player 1 Win!\n";
                    // Invoke looks Menu up by name after two seconds, so renaming Menu breaks this
                    // call without a compile error.
                    Invoke("Menu", 2f);
                    break;
                }
                if (d.hp1 < 0)
                {
                    d.tb.text += "Player 2 Win!\n";
                    Invoke("Menu", 2f);
                    break;
                }

                SwapTurn();
                break;
            case 2:
                d.tb.text = "Turn 21:\n";
                Battle(d.acc2, ref d.hp1, d.atk2, 1);
                UpdateStatus();
                if (d.hp1 >= 0)
                {
                    Gacha(d.luck1);
                }

                if (d.hp1 < 0)
                {
                    d.tb.text += "Player 2 Win!\n";
                    Invoke("Menu", 2f);
                    break;
                }
                if (d.hp2 < 0)
                {
                    d.tb.text += "Player 1 Win!\n";
                    Invoke("Menu", 2f);
                    break;
                }

                SwapTurn();
                break;
        }
    }

    /// <summary>
    /// Turns off only the first active entry in each array and stops, which matches RandomSkill
    /// activating one entry per array on each successful Gacha.
    /// </summary>
    public void ResetSkill()
    {
        foreach (GameObject skill in d.skill1)
        {
            if (skill.activeInHierarchy)
            {
                skill.SetActive(false);
                break;
            }
        }

        foreach (GameObject skill in d.skill2)
        {
            if (skill.activeInHierarchy)
            {
                skill.SetActive(false);
                break;
            }
        }

        foreach (GameObject skill in d.skill3)
        {
            if (skill.activeInHierarchy)
            {
                skill.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// d.turn here is the player who opened the panel, as described in Next, so that player is
    /// declared the winner.
    /// </summary>
    public void Winner()
    {
        if (d.turn == 1)
        {
            d.tb.text += "PLAYER 1 WIN!\n";
            Invoke("Menu", 2f);
        }
        else
        {
            d.tb.text += "PLAYER 2 WIN!\n";
            Invoke("Menu", 2f);
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    /// <summary>
    /// The four swap skills exchange one stat between the players whatever the turn; the health
    /// swap moves current values and leaves maxhp1 and maxhp2 unchanged.
    /// </summary>
    public void Outplayed()
    {
        int temp = d.hp1;
        d.hp1 = d.hp2;
        d.hp2 = temp;
        d.tb.text += "2 PLAYERS SWAP HP\n";
        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    public void Render()
    {
        int temp = d.acc1;
        d.acc1 = d.acc2;
        d.acc2 = temp;
        d.tb.text += "2 PLAYERS SWAP ACC\n";
        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    public void Smite()
    {
        int temp = d.luck1;
        d.luck1 = d.luck2;
        d.luck2 = temp;
        d.tb.text += "2 PLAYERS SWAP LUCK\n";
        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    public void TryHard()
    {
        int temp = d.atk1;
        d.atk1 = d.atk2;
        d.atk2 = temp;
        d.tb.text += "2 PLAYERS SWAP ATK\n";
        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    public void Nothing()
    {
        if (d.turn == 1)
        {
            d.tb.text += "PLAYER 1 DO NOTHING\n";
        }
        else
        {
            d.tb.text += "PLAYER 2 DO NOTHING!\n";
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    /// <summary>
    /// Integer division rounds down, and the same halving feeds both the log and the subtraction:
    /// hp 7 loses 3 and keeps 4, and hp 1 loses 0.
    /// </summary>
    public void Poison()
    {
        if (d.turn == 1)
        {
            d.tb.text += "PLAYER 2 LOST " + (d.hp2 / 2) + " HP!\n";
            d.hp2 = d.hp2 - (d.hp2 / 2);
        }
        else
        {
            d.tb.text += "PLAYER 1 LOST " + (d.hp1 / 2) + " HP!\n";
            d.hp1 = d.hp1 - (d.hp1 / 2);
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    public void Drain()
    {
        if (d.turn == 1)
        {
            d.tb.text += "PLAYER 2 LOST " + (d.atk2 / 2) + " ATK!\n";
            d.atk2 = d.atk2 - (d.atk2 / 2);
        }
        else
        {
            d.tb.text += "PLAYER 1 LOST " + (d.atk1 / 2) + " ATK!\n";
            d.atk1 = d.atk1 - (d.atk1 / 2);
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    public void Stronger()
    {
        if (d.turn == 1)
        {
            d.atk1 = d.atk1 * 2;
            d.tb.text += "PLAYER 1 BECOME " + d.atk1 + " ATK!\n";
        }
        else
        {
            d.atk2 = d.atk2 * 2;
            d.tb.text += "PLAYER 2 BECOME " + d.atk2 + " ATK!\n";
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    /// <summary>
    /// Restores health to the value read in Awake, so it can also undo Gamble for the player in
    /// d.turn.
    /// </summary>
    public void Pray()
    {
        if (d.turn == 1)
        {
            d.hp1 = d.maxhp1;
            d.tb.text += "PLAYER 1 BECOME " + d.maxhp1 + " HP!\n";
        }
        else
        {
            d.hp2 = d.maxhp2;
            d.tb.text += "PLAYER 2 BECOME " + d.maxhp2 + " HP!\n";
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    /// <summary>
    /// Accuracy above 100 makes Battle hit on every roll, since n never exceeds 100.
    /// </summary>
    public void Pro()
    {
        if (d.turn == 1)
        {
            d.acc1 = d.acc1 * 2;
            d.tb.text += "PLAYER 1 BECOME " + d.acc1 + " ACC!\n";
        }
        else
        {
            d.acc2 = d.acc2 * 2;
            d.tb.text += "PLAYER 2 BECOME " + d.acc2 + " ACC!\n";
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    /// <summary>
    /// Luck is compared against a 1 to 100 roll too, so 50 doubled to 100 makes every later Gacha
    /// for this player open the panel.
    /// </summary>
    public void Seven()
    {
        if (d.turn == 1)
        {
            d.luck1 = d.luck1 * 2;
            d.tb.text += "PLAYER 1 BECOME " + d.luck1 + " LUCK!\n";
        }
        else
        {
            d.luck2 = d.luck2 * 2;
            d.tb.text += "PLAYER 2 BECOME " + d.luck2 + " LUCK!\n";
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    /// <summary>
    /// Leaves both players on 1 health, so the next hit with at least 2 attack drops the target
    /// below 0 and ends the game.
    /// </summary>
    public void Gamble()
    {
        d.hp1 = 1;
        d.hp2 = 1;
        d.tb.text += "2 PLAYERS HP BECOME 1\n";
        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    /// <summary>
    /// Mage and Warrior overwrite the stats rather than scale them: Mage makes hits land on 1 roll
    /// in 100 and luck succeed on 99, and Warrior does the reverse.
    /// </summary>
    public void Mage()
    {
        if (d.turn == 1)
        {
            d.acc1 = 1;
            d.luck1 = 99;
            d.tb.text += "PLAYER 1 BECOME " + d.luck1 + " LUCK AND " + d.acc1 + "ACC\n";
        }
        else
        {
            d.acc2 = 1;
            d.luck2 = 99;
            d.tb.text += "PLAYER 2 BECOME " + d.luck2 + " LUCK AND " + d.acc2 + "ACC\n";
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }

    public void Warrior()
    {
        if (d.turn == 1)
        {
            d.acc1 = 99;
            d.luck1 = 1;
            d.tb.text += "PLAYER 1 BECOME " + d.luck1 + " LUCK AND " + d.acc1 + "ACC\n";
        }
        else
        {
            d.acc2 = 99;
            d.luck2 = 1;
            d.tb.text += "PLAYER 2 BECOME " + d.luck2 + " LUCK AND " + d.acc2 + "ACC\n";
        }

        UpdateStatus();
        ResetSkill();
        d.panel.SetActive(false);
    }
}
