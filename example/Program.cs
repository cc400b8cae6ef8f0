// Does the engine's part for one whole game: builds each scene's objects, calls Awake as the
// engine does, and turns each click into a call of the handler bound to the button.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Engine;

Console.WriteLine("Scene 0, the menu");
Button menu = new Button();
menu.canvas1 = new GameObject();
menu.tuto = Hidden();
// TuTo shows the tutorial and hides canvas1. OffTuTo puts both back, so the two lines print True
// False, then False True.
Click(menu, "TuTo");
Console.WriteLine("tuto shown: " + menu.tuto.activeInHierarchy + ", canvas1 shown: " + menu.canvas1.activeInHierarchy);
Click(menu, "OffTuTo");
Console.WriteLine("tuto shown: " + menu.tuto.activeInHierarchy + ", canvas1 shown: " + menu.canvas1.activeInHierarchy);
Click(menu, "Play");

Console.WriteLine("Scene 1, the setup");
Text[] rolls = Texts();
GameObject[] canvases = { new GameObject(), Hidden(), Hidden() };
string[] stats = { "HP1", "ATK1", "ACC1", "LUCK1", "HP2", "ATK2", "ACC2", "LUCK2" };
for (int player = 0; player < 2; player++)
{
    for (int i = player * 4; i < player * 4 + 4; i++)
    {
        // A fresh button per click still writes to the shared rolls, so rolls[i] holds the value
        // just rolled. stats[i] names the handler, player 1's four first.
        Click(SetupButton(), stats[i]);
        Console.WriteLine(stats[i] + " shows " + rolls[i].text);
    }
    Button character = SetupButton();
    GameObject[] chars = Objects(6);
    character.char1 = chars[0];
    character.char2 = chars[1];
    character.char3 = chars[2];
    character.char4 = chars[3];
    character.char5 = chars[4];
    character.char6 = chars[5];
    Click(character, "Character" + (player + 1));
    // The shown object's index plus one is the character number, from 1 to 6.
    Console.WriteLine("character shown: " + (Shown(chars)[0] + 1));
    Click(character, "Hidden");
    Console.WriteLine("character button shown: " + character.gameObject.activeInHierarchy);
    Click(SetupButton(), player == 0 ? "Next" : "Next2");
    Console.WriteLine("canvases shown: " + canvases[0].activeInHierarchy + " " + canvases[1].activeInHierarchy + " " + canvases[2].activeInHierarchy);
}
Final final = new Final();
final.texts = Texts();
final.characters = Objects(12);
// Final reads what the clicks stored in PlayerPrefs, so its summary repeats the eight rolls and
// both characters.
Call(final, "Awake");
Console.WriteLine("summary: " + Show(final.texts) + ", characters shown at " + string.Join(" ", Shown(final.characters)));
Click(SetupButton(), "Next3");

Console.WriteLine("Scene 2, the battle");
Controler controler = BattleScene();
Data d = controler.d;
Call(controler, "Awake");
Console.WriteLine("status: " + Show(d.texts) + ", characters shown at " + string.Join(" ", Shown(d.characters)));
GameObject[][] groups = { d.skill1, d.skill2, d.skill3 };
string handler = "Next";
// ToUpper lets both the turn log's "Player 1 Win!" and the Winner skill's "PLAYER 1 WIN!" end the
// loop.
while (!d.tb.text.ToUpper().Contains("WIN!"))
{
    Click(controler, handler);
    Console.Write(d.tb.text);
    Console.WriteLine("status: " + Show(d.texts));
    // While the panel shows, the next click is one of the shown skills.
    handler = d.panel.activeInHierarchy ? Skills[Shown(groups[UnityEngine.Random.Range(0, 3)])[0]] : "Next";
}

Console.WriteLine("Scene 0, the menu");
Click(new Button(), "Out");

// Every setup button shares the same rolls and canvases. Whichever instance handles a click, the
// loop sees the rolled text and the page change.
Button SetupButton()
{
    Button button = new Button();
    button.hp1 = rolls[0];
    button.atk1 = rolls[1];
    button.acc1 = rolls[2];
    button.luck1 = rolls[3];
    button.hp2 = rolls[4];
    button.atk2 = rolls[5];
    button.acc2 = rolls[6];
    button.luck2 = rolls[7];
    button.canvas1 = canvases[0];
    button.canvas2 = canvases[1];
    button.canvas3 = canvases[2];
    return button;
}

// The handler name is printed, then the handler is called by reflection, which also reaches
// private handlers as the engine would.
static void Click(MonoBehaviour target, string handler)
{
    Console.WriteLine("click " + handler);
    Call(target, handler);
}
