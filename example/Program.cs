// Does the engine's part for one whole game: builds each scene's objects, calls Awake as the
// engine does, and turns each click into a call of the handler bound to the button.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Console.WriteLine("Scene 0, the menu");
Button menu = new Button();
menu.canvas1 = new GameObject();
menu.tuto = Hidden();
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
    Console.WriteLine("character shown: " + (Shown(chars)[0] + 1));
    Click(character, "Hidden");
    Console.WriteLine("character button shown: " + character.gameObject.activeInHierarchy);
    Click(SetupButton(), player == 0 ? "Next" : "Next2");
    Console.WriteLine("canvases shown: " + canvases[0].activeInHierarchy + " " + canvases[1].activeInHierarchy + " " + canvases[2].activeInHierarchy);
}
Final final = new Final();
final.texts = Texts();
final.characters = Objects(12);
Call(final, "Awake");
Console.WriteLine("summary: " + Show(final.texts) + ", characters shown at " + string.Join(" ", Shown(final.characters)));
Click(SetupButton(), "Next3");

Console.WriteLine("Scene 2, the battle");
Data d = new Data();
d.texts = Texts();
d.characters = Objects(12);
d.panel = Hidden();
d.skill1 = Objects(15);
d.skill2 = Objects(15);
d.skill3 = Objects(15);
d.tb = new Text();
Controler controler = new Controler();
controler.d = d;
Call(controler, "Awake");
Console.WriteLine("status: " + Show(d.texts) + ", characters shown at " + string.Join(" ", Shown(d.characters)));
string[] skills = { "Winner", "Outplayed", "Render", "Smite", "TryHard", "Nothing", "Poison", "Drain", "Stronger", "Pray", "Pro", "Seven", "Gamble", "Mage", "Warrior" };
GameObject[][] groups = { d.skill1, d.skill2, d.skill3 };
string handler = "Next";
while (!d.tb.text.ToUpper().Contains("WIN!"))
{
    Click(controler, handler);
    Console.Write(d.tb.text);
    Console.WriteLine("status: " + Show(d.texts));
    // While the panel shows, the next click is one of the shown skills.
    handler = d.panel.activeInHierarchy ? skills[Shown(groups[UnityEngine.Random.Range(0, 3)])[0]] : "Next";
}

Console.WriteLine("Scene 0, the menu");
Click(new Button(), "Out");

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

static void Click(MonoBehaviour target, string handler)
{
    Console.WriteLine("click " + handler);
    Call(target, handler);
}

static void Call(MonoBehaviour target, string method)
{
    target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
}

static GameObject Hidden()
{
    GameObject hidden = new GameObject();
    hidden.SetActive(false);
    return hidden;
}

static GameObject[] Objects(int count)
{
    GameObject[] objects = new GameObject[count];
    for (int i = 0; i < count; i++)
    {
        objects[i] = Hidden();
    }
    return objects;
}

static Text[] Texts()
{
    Text[] texts = new Text[8];
    for (int i = 0; i < 8; i++)
    {
        texts[i] = new Text();
    }
    return texts;
}

static List<int> Shown(GameObject[] objects)
{
    List<int> shown = new List<int>();
    for (int i = 0; i < objects.Length; i++)
    {
        if (objects[i].activeInHierarchy)
        {
            shown.Add(i);
        }
    }
    return shown;
}

static string Show(Text[] texts)
{
    string shown = "";
    for (int i = 0; i < texts.Length; i++)
    {
        shown += texts[i].text + " ";
    }
    return shown.Trim();
}
