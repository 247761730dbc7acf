/*
 * Checks the host session's tap and screen commands on a button built by hand: tap runs its click
 * handlers, screen prints the button with its labelled child, and a disabled button ignores taps.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void TapRunsTheButtonAndScreenShowsItsLabel()
    {
        using var session = new Host.Session();
        Assert.True(Engine.RunUntil(() => Engine.ActiveSceneName == StartUp.MAIN_SCENE, 60));
        var button = new GameObject("OkButton").AddComponent<UIButton>();
        int clicks = 0;
        EventDelegate.Add(button.onClick, () => clicks++);
        var label = new GameObject("Label").AddComponent<UILabel>();
        label.transform.parent = button.transform;
        label.text = "OK";

        Assert.Equal("", session.Execute("tap OkButton"));
        Assert.Equal(1, clicks);
        Assert.Contains("OkButton [button]\n  Label \"OK\"\n", session.Execute("screen"));
        button.isEnabled = false;
        session.Execute("tap OkButton");
        Assert.Equal(1, clicks);
    }
}
