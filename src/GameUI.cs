/*
 * Drives the level progress bar. Map calls Init once the player is spawned, and from then on
 * Update turns the ball's x position between the map's start and finish into a fraction. That
 * fraction becomes the bar's fill and, as a whole percent, gameResult's slider. Init also
 * subscribes to gameResult's "GameState_Win" event, whose handler fills the bar, unsubscribes and
 * clears init so Update stops writing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : SingletonMono<GameUI>{
    private Image progressBar_image;
    private Text progressBar_text;
    public ball _ball
    {
        get
        {
            return SingletonMono<ball>.Instance;
        }
    }
    /// <summary>
    /// Handle returned by Subscribe; GameState_Win passes it back to RemoveLitener.
    /// </summary>
    object GameState_WinFun;
    public Vector3 startPos;
    public Vector3 endPos;
    private bool init;
    private int levelCount;
    private CSPublicSubscribeSystem gameResultCSPublicSubscribeSystem;
    protected override void Awake() {
        base.Awake();
    }
    void Start () {

    }
    public void Init() {
        gameResultCSPublicSubscribeSystem = SingletonMono<gameResult>.Instance.getPublicSubscribeSystem;
        GameState_WinFun = gameResultCSPublicSubscribeSystem.Subscribe("GameState_Win", GameState_Win);
        startPos = SingletonMono<Map>.Instance.startPos;
        endPos = SingletonMono<Map>.Instance.endPos;
        progressBar_image = DisplayUtil.GetChild(this.gameObject, "progressBar_image", true).GetComponent<Image>();
        progressBar_text = DisplayUtil.GetChild(this.gameObject, "progressBar_text", true).GetComponent<Text>();
        // Shows the level number one-based, so index 0 displays "1".
        progressBar_text.text = (SingletonMono<LoadLevel>.Instance.currentIndex+1)+"";
        progressBar_image.fillAmount = 0;
        init = true;
    }

    protected  override void OnDestroy()
    {
        base.OnDestroy();
    }

    public void GameState_Win()
    {
        progressBar_image.fillAmount = 1;
        gameResultCSPublicSubscribeSystem.RemoveLitener(GameState_WinFun);
        init = false;
    }

    void Update () {
        // Updates only after Init and before a win, only when start and end differ as whole
        // vectors, and only while the ball singleton exists.
        if (init && !startPos.Equals(endPos) && _ball)
        {
            float tTotalLength = endPos.x - startPos.x;

            float tRemainingLength = endPos.x - _ball.transform.position.x;
            // Only x is used. For example, start x 0, end x 40 and ball x 10 give remaining 30 and
            // progress (40 - 30) / 40 = 0.25. A ball left of start gives a negative value here;
            // setSlider clamps its copy to 0..100.
            float tProgress = (tTotalLength - tRemainingLength) / tTotalLength;
            progressBar_image.fillAmount = tProgress;
            if (SingletonMono<gameResult>.Instance)
            {
                SingletonMono<gameResult>.Instance.setSlider(Mathf.Floor(tProgress * 100));
            }
        }
    }
}
