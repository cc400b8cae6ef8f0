using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs and the console are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void StatRollShowsAndStoresOneValue()
    {
        Button button = new Button();
        button.hp1 = new Text();
        button.HP1();
        int roll = int.Parse(button.hp1.text);
        Assert.InRange(roll, 1, 4999);
        Assert.Equal(roll, PlayerPrefs.GetInt("hp1"));
    }
}
