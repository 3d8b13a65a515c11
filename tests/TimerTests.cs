using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerTests : Fresh
{
    [Fact]
    public void ClockRunsOnceTheRaceHasStarted()
    {
        var clock = new GameObject("timer");
        var text = clock.AddComponent<Text>();
        clock.AddComponent<timer>();
        Seconds(1);
        Assert.Equal("", text.text);
        Constants.gamestart = true;
        Seconds(1);
        Assert.Equal("0:1.98", text.text);
    }
}
