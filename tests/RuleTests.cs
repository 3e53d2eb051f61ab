/*
 * Checks guard rules and failure paths on a freshly booted game. These cover taps over UI or
 * without control, round results only from the Start state, revive fallbacks to the level start, a
 * missing level resource, progress clamping, and a pub/sub channel whose handler removes itself.
 * Each test reuses the shared lookups in GameTests.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the game rests on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Every test begins from a reset and a normal boot on the default level.
    /// </summary>
    public RuleTests()
    {
        Host.Reset();
        Assets.Boot();
    }

    [Fact]
    public void Tap_over_ui_or_without_control_does_nothing()
    {
        // The first tap is marked as over UI, and the second comes after control is taken away.
        // Neither may give the ball any upward speed.
        Host.Tap(true);
        Host.Frame();
        SingletonMono<InputManager>.Instance.UnCanControllGame();
        Host.Tap();
        Host.Frame();

        Assert.Equal(0, GameTests.Ball.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void State_changes_only_from_start()
    {
        // The second finish landing finds the round already won, so only one Win report and one
        // 150-gold reward appear.
        Assets.Land("finish");
        Assets.Land("finish");
        Assert.Single(Host.Log.FindAll(line => line.Contains("PrintScreen(Win")));
        Assert.Equal(150, SingletonMono<goldManager>.Instance.getGold());

        GameTests.Levels.ReStart();
        Host.Frame(3);
        // After a restart, losing on the hazard ends the round, so the later finish adds no Win
        // and no gold.
        Assets.Land("hazard");
        Assets.Land("finish");
        Assert.Single(Host.Log.FindAll(line => line.Contains("PrintScreen(Win")));
        Assert.Equal(150, SingletonMono<goldManager>.Instance.getGold());
    }

    [Fact]
    public void Continue_without_a_checkpoint_starts_at_the_first_revive()
    {
        // With no checkpoint touched, Continue falls back to the level's first revive point at
        // (0,1).
        GameTests.Levels.Continue();
        Host.Frame(3);

        Assert.Equal(new Vector3(0, 1), GameTests.Ball.transform.position);
    }

    [Fact]
    public void Next_level_after_a_continue_starts_at_its_own_start()
    {
        Assets.Land("checkpoint");
        // The checkpoint revive point applies only to the current level. The next level starts at
        // its own spawn point.
        GameTests.Levels.Continue();
        Host.Frame(3);
        GameTests.Levels.nextStart();
        Host.Frame(3);

        Assert.Equal(new Vector3(0, 1), GameTests.Ball.transform.position);
    }

    [Fact]
    public void A_level_missing_from_the_resource_list_is_logged_and_nothing_loads()
    {
        // Index 7 has no entry in the resource list. The test expects that exact log line, and no
        // Map gets created.
        GameTests.Levels.currentIndex = 7;
        GameTests.Levels.ReStart();
        Host.Frame();

        Assert.Contains("Debug.Log: 预加载bg_7资源为空!!", Host.Log);
        Assert.True(SingletonMono<Map>.Instance == null);
    }

    [Fact]
    public void Progress_stays_within_0_and_100()
    {
        // x=-5 lies before the start and is clamped to 0. x=25 lies past the finish at 20 and is
        // clamped to 100, with a full bar.
        GameTests.Ball.transform.position = new Vector3(-5, 1);
        Host.Frame();
        Assert.Equal(0, SingletonMono<gameResult>.Instance.Progress);

        GameTests.Ball.transform.position = new Vector3(25, 1);
        Host.Frame();
        Assert.Equal(100, SingletonMono<gameResult>.Instance.Progress);
        Assert.Equal(1, GameTests.Fill);
    }

    [Fact]
    public void A_handler_may_remove_itself_while_its_channel_publishes()
    {
        CSPublicSubscribeSystem channel = new CSPublicSubscribeSystem();
        int once = 0, always = 0;
        object handle = null;
        // The handle is assigned before the first Publish runs the handler. The handler then
        // removes itself during that publish, while the other handler still runs on both
        // publishes.
        handle = channel.Subscribe("tick", (System.Action)(() => { once++; channel.RemoveLitener(handle); }));
        channel.Subscribe("tick", (System.Action)(() => always++));
        channel.Publish("tick");
        channel.Publish("tick");

        Assert.Equal(1, once);
        Assert.Equal(2, always);
    }
}
