// The engine's part that the example plays and the tests share: it builds scene objects as the
// scenes hold them and calls a handler or Awake by name, as the engine does.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Engine
{
    // Slot i of each skill group is bound to the i-th handler as Controler declares them.
    public static string[] Skills = { "Winner", "Outplayed", "Render", "Smite", "TryHard", "Nothing", "Poison", "Drain", "Stronger", "Pray", "Pro", "Seven", "Gamble", "Mage", "Warrior" };

    public static void Call(MonoBehaviour target, string method)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
    }

    // Scene 2: a Controler with its Data, every object hidden at first.
    public static Controler BattleScene()
    {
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
        return controler;
    }

    public static GameObject Hidden()
    {
        GameObject hidden = new GameObject();
        hidden.SetActive(false);
        return hidden;
    }

    public static GameObject[] Objects(int count)
    {
        GameObject[] objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objects[i] = Hidden();
        }
        return objects;
    }

    public static Text[] Texts()
    {
        Text[] texts = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            texts[i] = new Text();
        }
        return texts;
    }

    public static List<int> Shown(GameObject[] objects)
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

    public static string Show(Text[] texts)
    {
        string shown = "";
        for (int i = 0; i < texts.Length; i++)
        {
            shown += texts[i].text + " ";
        }
        return shown.Trim();
    }
}
