// The example: starts the game as Unity would, then plays one round with frames, taps and collisions.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every step drives the game by hand: Host.Frame runs Start, Update, coroutines and tweens,
    /// and Assets.Land or Leave send the collisions physics would.
    /// </summary>
    public static void Main()
    {
        Assets.Boot();
        Show("Started");

        // Tap only queues the tap; the next Frame call is the one frame in which
        // Input.GetMouseButtonDown(0) is true.
        Host.Tap();
        Host.Frame();
        Show("Tapped: the ball jumps with velocity y " + SingletonMono<ball>.Instance.GetComponent<Rigidbody2D>().velocity.y);

        Assets.Land("start");
        Assets.Leave("start");
        Assets.Land("moving");
        Show("Landed on the moving light platform, sprite " + Assets.Platform("moving").GetComponent<SpriteRenderer>().sprite.name);
        // Five frames of 0.1 s each, so 0.5 s of tween time.
        Host.Frame(5);
        Show("Rode it for 5 frames");
        Assets.Leave("moving");

        Assets.Land("checkpoint");
        Host.Frame();
        Show("Reached the checkpoint");
        Assets.Leave("checkpoint");

        Assets.Land("hazard");
        Host.Frame();
        // activeSelf is the ball's own flag, which ball.Die clears.
        Show("Hit the hazard: lost, ball active " + SingletonMono<ball>.Instance.gameObject.activeSelf);

        // If OnEnableRePlay was published, this tap reaches ReviveManager.RePlay, which removes
        // itself and calls LoadLevel.Continue.
        Host.Tap();
        Host.Frame(4);
        Show("Tapped to continue from the checkpoint");

        Assets.Land("finish");
        Host.Frame();
        Show("Landed on the finish: won");

        SingletonMono<gameResult>.Instance.nextStart();
        Host.Frame(3);
        Show("Next level");
    }

    private static void Show(string step)
    {
        GameObject bar = SingletonMono<GameUI>.Instance.gameObject;
        Console.WriteLine("== " + step);
        // Both bar parts are found by a deep search under the GameUI object; saved level reads 0
        // until currentIndex is saved.
        Console.WriteLine("   level " + DisplayUtil.GetChild(bar, "progressBar_text", true).GetComponent<Text>().text
            + ", ball at " + SingletonMono<ball>.Instance.transform.position
            + ", fill " + DisplayUtil.GetChild(bar, "progressBar_image", true).GetComponent<Image>().fillAmount.ToString("0.##")
            + ", progress " + SingletonMono<gameResult>.Instance.Progress
            + ", gold " + SingletonMono<goldManager>.Instance.getGold()
            + ", saved level " + PlayerPrefs.GetInt("currentIndex", 0));
    }
}
