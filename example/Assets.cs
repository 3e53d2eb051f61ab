// The host's part of the game: builds the assets that the resource list names (blank
// placeholders for sprites and sounds), starts the boot scene, and sends collisions.
using UnityEngine;
using UnityEngine.UI;

public static class Assets
{
    /// <summary>
    /// Registers every bundle of the resource list.
    /// </summary>
    public static void Register()
    {
        GameObject ui = Host.Prefab("uigamescene");
        ui.AddComponent<UIGameScene>().MaxLevel = 2;
        ui.AddComponent<GameUI>();
        Host.Prefab("progressBar_image", ui).AddComponent<Image>();
        Host.Prefab("progressBar_text", ui).AddComponent<Text>();
        GameObject logo = Host.Prefab("logo", ui);
        logo.AddComponent<AudioSource>();
        logo.AddComponent<logoSound>();
        Host.Bundle("uigamescene.unity3d", ui);
        Host.Bundle("bg_0.unity3d", Level("bg_0", 20));
        Host.Bundle("bg_1.unity3d", Level("bg_1", 30));

        GameObject skin = Host.Prefab("1001");
        GameObject player = Host.Prefab("ball", skin);
        player.layer = 10;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<gameResult>().target = player.AddComponent<ball>();
        Host.Bundle("1001.unity3d", skin);
        Host.Bundle("die.unity3d", new AudioClip { name = "die" });
        Host.Bundle("die2.unity3d", new AudioClip { name = "die2" });
    }

    // Checkpoint platforms at 0 and 10, a moving light platform at 4, a hazard at 14, the finish at finishX.
    private static GameObject Level(string name, float finishX)
    {
        GameObject map = Host.Prefab(name);
        map.AddComponent<Map>();
        Host.Prefab("ballParent", map);
        GameObject background = Host.Prefab("background", map);
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<loadSprite>().sprite = new Sprite { name = "background" };
        Platform<Ground>(map, "start", 0, 0, true);
        light moving = Platform<light>(map, "moving", 4, 0, false);
        moving.mImg = moving.gameObject.AddComponent<SpriteRenderer>();
        moving.eStateSprite1 = new Sprite { name = "lit" };
        moving.lStateSprite2 = new Sprite { name = "unlit" };
        ImoveRight mover = moving.transform.parent.gameObject.AddComponent<ImoveRight>();
        mover.moveXVla = 2;
        mover.moveTime = 1;
        Platform<Ground>(map, "checkpoint", 10, 0, true);
        Platform<hazardously>(map, "hazard", 14, 8, false);
        Platform<Ground>(map, "finish", finishX, 11, false);
        return map;
    }

    private static T Platform<T>(GameObject map, string group, float x, int layer, bool checkpoint) where T : Ground, new()
    {
        GameObject parent = Host.Prefab(group, map);
        parent.transform.localPosition = new Vector3(x, 0);
        GameObject platform = Host.Prefab("platform", parent);
        platform.layer = layer;
        T ground = platform.AddComponent<T>();
        ground.collider2Ds.Add(platform.AddComponent<Collider2D>());
        if (checkpoint)
        {
            GameObject resetPos = Host.Prefab("resetPos", parent);
            resetPos.transform.localPosition = new Vector3(0, 1);
            resetPos.AddComponent<Revive>();
        }
        return ground;
    }

    /// <summary>
    /// Registers the assets, makes the camera and the boot scene, and runs the frames that place the ball.
    /// </summary>
    public static void Boot()
    {
        Register();
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        new GameObject("Main").AddComponent<Main>();
        Host.Frame(3);
    }

    /// <summary>
    /// The platform of the live level's group.
    /// </summary>
    public static Ground Platform(string group)
    {
        return DisplayUtil.GetChild(SingletonMono<Map>.Instance.gameObject, group, false).transform.Find("platform").GetComponent<Ground>();
    }

    /// <summary>
    /// Puts the ball on the group's platform, as physics would, and sends the collision.
    /// </summary>
    public static void Land(string group)
    {
        Ground platform = Platform(group);
        SingletonMono<ball>.Instance.transform.position = platform.transform.position + new Vector3(0, 1);
        platform.OnCollisionEnter2D(new Collision2D { gameObject = SingletonMono<ball>.Instance.gameObject });
    }

    public static void Leave(string group)
    {
        Platform(group).OnCollisionExit2D(new Collision2D { gameObject = SingletonMono<ball>.Instance.gameObject });
    }
}
