using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Engine;

// PlayerPrefs and the console are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Each lowercase name is both a Button Text field and a PlayerPrefs key, and its uppercase
    /// form is the handler. The order, player 1 then player 2 and HP, ATK, ACC, LUCK, is the order
    /// that texts and State use.
    /// </summary>
    static string[] Stats = { "hp1", "atk1", "acc1", "luck1", "hp2", "atk2", "acc2", "luck2" };

    [Fact]
    public void OutQuits()
    {
        // Printed trims the output, so a single printed line compares without its newline.
        Assert.Equal("Application.Quit", Printed(new Button().Out));
    }

    [Fact]
    public void TutorialOpensAndCloses()
    {
        Button button = new Button();
        button.canvas1 = new GameObject();
        button.tuto = Hidden();
        button.TuTo();
        Assert.True(button.tuto.activeInHierarchy);
        Assert.False(button.canvas1.activeInHierarchy);
        button.OffTuTo();
        Assert.False(button.tuto.activeInHierarchy);
        Assert.True(button.canvas1.activeInHierarchy);
    }

    [Fact]
    public void ScenesLoad()
    {
        Button button = new Button();
        Assert.Equal("SceneManager.LoadScene 1", Printed(button.Play));
        Assert.Equal("SceneManager.LoadScene 2", Printed(button.Next3));
        Assert.Equal("SceneManager.LoadScene 0", Printed(button.Menu));
        // Controler has a Menu of its own that also loads scene 0.
        Assert.Equal("SceneManager.LoadScene 0", Printed(new Controler().Menu));
    }

    [Fact]
    public void SetupScreensPage()
    {
        Button button = new Button();
        button.canvas1 = new GameObject();
        button.canvas2 = Hidden();
        button.canvas3 = Hidden();
        button.Next();
        Assert.False(button.canvas1.activeInHierarchy);
        Assert.True(button.canvas2.activeInHierarchy);
        button.Next2();
        Assert.False(button.canvas2.activeInHierarchy);
        Assert.True(button.canvas3.activeInHierarchy);
    }

    [Fact]
    public void StatRollsShowAndStoreOneValue()
    {
        int[] maxes = { 5000, 1000, 50, 50, 5000, 1000, 50, 50 };
        for (int i = 0; i < Stats.Length; i++)
        {
            Button button = new Button();
            Text text = new Text();
            Set(button, Stats[i], text);
            Call(button, Stats[i].ToUpper());
            int roll = int.Parse(text.text);
            Assert.InRange(roll, 1, maxes[i] - 1);
            // The roll shown is the one stored under the same lowercase key that Final and Awake
            // read back.
            Assert.Equal(roll, PlayerPrefs.GetInt(Stats[i]));
        }
    }

    [Fact]
    public void CharacterRollShowsOneAndStoresItsNumber()
    {
        for (int player = 1; player <= 2; player++)
        {
            Button button = new Button();
            GameObject[] characters = Objects(6);
            for (int i = 0; i < 6; i++)
            {
                // The fields char1 to char6 are chosen by name, so they are set through
                // reflection.
                Set(button, "char" + (i + 1), characters[i]);
            }
            Call(button, "Character" + player);
            List<int> shown = Shown(characters);
            Assert.Single(shown);
            // Character1 stores under char1 and Character2 under char2, as the shown index plus
            // one.
            Assert.Equal(shown[0] + 1, PlayerPrefs.GetInt("char" + player));
        }
    }

    [Fact]
    public void HiddenHidesTheClickedButton()
    {
        Button button = new Button();
        button.Hidden();
        Assert.False(button.gameObject.activeInHierarchy);
    }

    [Fact]
    public void SummaryShowsTheStoredRolls()
    {
        // Store's values make every field distinct, so a field that was read into the wrong place
        // shows in the joined strings.
        Store();
        Final final = new Final();
        final.texts = Texts();
        final.characters = Objects(12);
        Call(final, "Awake");
        Assert.Equal("1 2 3 4 5 6 7 8", Show(final.texts));
        // char1 is 6, which shows index 5. char2 is 1, which shows index 6, because player 2's six
        // characters follow player 1's in the array of 12.
        Assert.Equal(new List<int> { 5, 6 }, Shown(final.characters));
    }

    [Fact]
    public void BattleStartsFromTheStoredRolls()
    {
        Store();
        Controler controler = BattleScene();
        Call(controler, "Awake");
        Data d = controler.d;
        // Awake starts with player 1's turn, and each max HP is that player's stored HP: 1 and 5.
        Assert.Equal(1, d.turn);
        Assert.Equal("1 2 3 4 5 6 7 8", Show(d.texts));
        Assert.Equal("1 2 3 4 5 6 7 8", State(d));
        Assert.Equal(1, d.maxhp1);
        Assert.Equal(5, d.maxhp2);
        Assert.Equal(new List<int> { 5, 6 }, Shown(d.characters));
    }

    // A defender left at exactly 0 HP plays on: no win, its LUCK 100 opens the panel with one
    // skill in each group, and the turn passes.
    [Theory]
    [InlineData(1, "Turn 12:\nPlayer 2 Lost 5 HP\n", "7 5 100 0 0 3 12 100")]
    [InlineData(2, "Turn 21:\nPlayer 1 Lost 5 HP\n", "0 5 11 100 9 5 100 0")]
    public void TurnHitsTheDefenderAndPasses(int turn, string log, string status)
    {
        // Duel sets every field without Awake, so these tests do not depend on what PlayerPrefs
        // holds.
        Controler controler = Duel(turn);
        Data d = controler.d;
        // 3 - turn turns 1 into 2 and 2 into 1, giving the defender.
        int other = 3 - turn;
        // With ACC 100 the hit always lands. For turn 1, ATK 5 against HP 5 leaves HP 0, which is
        // not below zero.
        Set(d, "acc" + turn, 100);
        Set(d, "atk" + turn, 5);
        Set(d, "hp" + other, 5);
        Set(d, "luck" + turn, 0);
        Set(d, "luck" + other, 100);
        // Nothing printed means no scene load, so the game goes on.
        Assert.Equal("", Printed(controler.Next));
        // The header names the attacker, then the defender: Turn 12 when player 1 attacks, Turn 21
        // when player 2 attacks.
        Assert.Equal(log, d.tb.text);
        Assert.Equal(status, Show(d.texts));
        Assert.True(d.panel.activeInHierarchy);
        Assert.Equal("1 1 1", SkillsShown(d));
        Assert.Equal(other, d.turn);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void DefenderBelowZeroLosesAndTheMenuLoads(int turn)
    {
        // ATK stays at Duel's value. For turn 1, 5 against HP 2 leaves -3. For turn 2, 3 against
        // HP 2 leaves -1.
        Controler controler = Duel(turn);
        Data d = controler.d;
        Set(d, "acc" + turn, 100);
        Set(d, "hp" + (3 - turn), 2);
        Assert.Equal("SceneManager.LoadScene 0", Printed(controler.Next));
        Assert.EndsWith("Player " + turn + " Win!\n", d.tb.text);
        // The turn does not pass once the game is won.
        Assert.Equal(turn, d.turn);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void AttackerBelowZeroLosesOnItsOwnTurn(int turn)
    {
        Controler controler = Duel(turn);
        Data d = controler.d;
        // ACC 0 misses, so only the attacker's HP of -1 decides the game. The defender's LUCK 0
        // keeps the panel closed.
        Set(d, "acc" + turn, 0);
        Set(d, "hp" + turn, -1);
        Set(d, "luck" + (3 - turn), 0);
        Assert.Equal("SceneManager.LoadScene 0", Printed(controler.Next));
        Assert.EndsWith("Player " + (3 - turn) + " Win!\n", d.tb.text);
        Assert.False(d.panel.activeInHierarchy);
    }

    [Fact]
    public void ClickingAShownSkillUsesItAndClosesThePanel()
    {
        Controler controler = Duel(1);
        Data d = controler.d;
        // As in the theory above, a defender LUCK of 100 opens the panel after the turn.
        d.luck2 = 100;
        controler.Next();
        Assert.True(d.panel.activeInHierarchy);
        string log = d.tb.text;
        // The first shown slot of skill2 gives the handler name through Skills. Printed swallows
        // the LoadScene line if that skill is Winner.
        Printed(() => Call(controler, Skills[Shown(d.skill2)[0]]));
        // The skill appends its line to the turn's log rather than replacing it.
        Assert.StartsWith(log, d.tb.text);
        Assert.NotEqual(log, d.tb.text);
        // After the skill, the texts show the same eight values that Data holds.
        Assert.Equal(State(d), Show(d.texts));
        Assert.False(d.panel.activeInHierarchy);
        Assert.Equal("0 0 0", SkillsShown(d));
    }

    [Fact]
    public void RandomSkillPicksTheSlotOfItsRange()
    {
        // Each roll is paired with the slot it shows. Rolls from 1 to 115 show exactly one slot,
        // for example 13 and 35 both show slot 5. Rolls 0 and 116, marked -1, show none.
        int[] rolls = { 1, 3, 13, 35, 99, 100, 101, 115, 0, 116 };
        int[] slots = { 1, 1, 5, 5, 11, 0, 12, 14, -1, -1 };
        for (int i = 0; i < rolls.Length; i++)
        {
            GameObject[] skill = Objects(15);
            new Controler().RandomSkill(skill, rolls[i]);
            Assert.Equal(slots[i] < 0 ? new List<int>() : new List<int> { slots[i] }, Shown(skill));
        }
    }

    [Fact]
    public void BattleHitsWithChanceAcc()
    {
        Controler controler = Duel(1);
        int hp = 50;
        // ACC 0 misses, leaving HP 50 and no log line. ACC 100 then takes ATK 10, so 50 becomes
        // 40, and the line names player 2.
        controler.Battle(0, ref hp, 10, 2);
        Assert.Equal(50, hp);
        Assert.Equal("", controler.d.tb.text);
        controler.Battle(100, ref hp, 10, 2);
        Assert.Equal(40, hp);
        Assert.Equal("Player 2 Lost 10 HP\n", controler.d.tb.text);
    }

    // Before each handler: HP 7 and 9, ATK 5 and 3, ACC 11 and 12, LUCK 13 and 14, max HP 70 and 90.
    [Theory]
    [InlineData("Winner", 1, "7 5 11 13 9 3 12 14", "PLAYER 1 WIN!\n")]
    [InlineData("Winner", 2, "7 5 11 13 9 3 12 14", "PLAYER 2 WIN!\n")]
    [InlineData("Outplayed", 1, "9 5 11 13 7 3 12 14", "2 PLAYERS SWAP HP\n")]
    [InlineData("Render", 1, "7 5 12 13 9 3 11 14", "2 PLAYERS SWAP ACC\n")]
    [InlineData("Smite", 1, "7 5 11 14 9 3 12 13", "2 PLAYERS SWAP LUCK\n")]
    [InlineData("TryHard", 1, "7 3 11 13 9 5 12 14", "2 PLAYERS SWAP ATK\n")]
    [InlineData("Nothing", 1, "7 5 11 13 9 3 12 14", "PLAYER 1 DO NOTHING\n")]
    [InlineData("Nothing", 2, "7 5 11 13 9 3 12 14", "PLAYER 2 DO NOTHING!\n")]
    [InlineData("Poison", 1, "7 5 11 13 5 3 12 14", "PLAYER 2 LOST 4 HP!\n")]
    [InlineData("Poison", 2, "4 5 11 13 9 3 12 14", "PLAYER 1 LOST 3 HP!\n")]
    [InlineData("Drain", 1, "7 5 11 13 9 2 12 14", "PLAYER 2 LOST 1 ATK!\n")]
    [InlineData("Drain", 2, "7 3 11 13 9 3 12 14", "PLAYER 1 LOST 2 ATK!\n")]
    [InlineData("Stronger", 1, "7 10 11 13 9 3 12 14", "PLAYER 1 BECOME 10 ATK!\n")]
    [InlineData("Stronger", 2, "7 5 11 13 9 6 12 14", "PLAYER 2 BECOME 6 ATK!\n")]
    [InlineData("Pray", 1, "70 5 11 13 9 3 12 14", "PLAYER 1 BECOME 70 HP!\n")]
    [InlineData("Pray", 2, "7 5 11 13 90 3 12 14", "PLAYER 2 BECOME 90 HP!\n")]
    [InlineData("Pro", 1, "7 5 22 13 9 3 12 14", "PLAYER 1 BECOME 22 ACC!\n")]
    [InlineData("Pro", 2, "7 5 11 13 9 3 24 14", "PLAYER 2 BECOME 24 ACC!\n")]
    [InlineData("Seven", 1, "7 5 11 26 9 3 12 14", "PLAYER 1 BECOME 26 LUCK!\n")]
    [InlineData("Seven", 2, "7 5 11 13 9 3 12 28", "PLAYER 2 BECOME 28 LUCK!\n")]
    [InlineData("Gamble", 1, "1 5 11 13 1 3 12 14", "2 PLAYERS HP BECOME 1\n")]
    [InlineData("Mage", 1, "7 5 1 99 9 3 12 14", "PLAYER 1 BECOME 99 LUCK AND 1ACC\n")]
    [InlineData("Mage", 2, "7 5 11 13 9 3 1 99", "PLAYER 2 BECOME 99 LUCK AND 1ACC\n")]
    [InlineData("Warrior", 1, "7 5 99 1 9 3 12 14", "PLAYER 1 BECOME 1 LUCK AND 99ACC\n")]
    [InlineData("Warrior", 2, "7 5 11 13 9 3 99 1", "PLAYER 2 BECOME 1 LUCK AND 99ACC\n")]
    public void SkillTakesEffectAndClosesThePanel(string skill, int turn, string status, string log)
    {
        Controler controler = Duel(turn);
        Data d = controler.d;
        // One slot is opened in each group, at different indexes, so the assertions can check that
        // the skill hides all three groups and the panel.
        d.panel.SetActive(true);
        d.skill1[3].SetActive(true);
        d.skill2[0].SetActive(true);
        d.skill3[14].SetActive(true);
        string printed = Printed(() => Call(controler, skill));
        // Only Winner loads the menu. Every other skill prints nothing.
        Assert.Equal(skill == "Winner" ? "SceneManager.LoadScene 0" : "", printed);
        // Sample rows: Poison takes 4 from HP 9 and 3 from HP 7. Stronger, Pro and Seven double
        // their stat, turning 5 into 10 and 11 into 22. Pray restores max HP, 70 or 90.
        Assert.Equal(status, State(d));
        Assert.Equal(status, Show(d.texts));
        Assert.Equal(log, d.tb.text);
        Assert.False(d.panel.activeInHierarchy);
        Assert.Equal("0 0 0", SkillsShown(d));
    }

    // Stores 1..8 under hp1 .. luck2, with player 1's character 6 and player 2's character 1.
    static void Store()
    {
        for (int i = 0; i < Stats.Length; i++)
        {
            PlayerPrefs.SetInt(Stats[i], i + 1);
        }
        PlayerPrefs.SetInt("char1", 6);
        PlayerPrefs.SetInt("char2", 1);
    }

    /// <summary>
    /// Every value is distinct, so a swap or a change to the wrong player shows in the status
    /// string.
    /// </summary>
    static Controler Duel(int turn)
    {
        Controler controler = BattleScene();
        Data d = controler.d;
        d.turn = turn;
        d.hp1 = 7;
        d.atk1 = 5;
        d.acc1 = 11;
        d.luck1 = 13;
        d.hp2 = 9;
        d.atk2 = 3;
        d.acc2 = 12;
        d.luck2 = 14;
        d.maxhp1 = 70;
        d.maxhp2 = 90;
        return controler;
    }

    static string State(Data d)
    {
        // The order matches the texts array, so State(d) and Show(d.texts) can be compared
        // directly.
        return d.hp1 + " " + d.atk1 + " " + d.acc1 + " " + d.luck1 + " " + d.hp2 + " " + d.atk2 + " " + d.acc2 + " " + d.luck2;
    }

    static void Set(object target, string field, object value)
    {
        // GetField with no binding flags finds public instance fields only.
        target.GetType().GetField(field).SetValue(target, value);
    }

    static string SkillsShown(Data d)
    {
        // The result counts the shown slots in each of the three groups. "0 0 0" means all are
        // hidden, and "1 1 1" means one per group.
        return Shown(d.skill1).Count + " " + Shown(d.skill2).Count + " " + Shown(d.skill3).Count;
    }

    static string Printed(Action action)
    {
        // Console output is redirected only while the action runs, then restored, so xUnit's own
        // output is left alone.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        action();
        Console.SetOut(console);
        // Trim drops the trailing newline. An empty result means nothing was printed.
        return printed.ToString().Trim();
    }
}
