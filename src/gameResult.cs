/*
 * Runs the round's state machine. Start fetches the LoadLevel, ReviveManager and ZhenDong
 * channels, hooks the target ball's collision events and enters Start. Landing on a foothold in
 * layer 8 sets Lose and in layer 11 sets Win. setGameState runs a handler only on a real change.
 * Win and Lose act only when leaving Start. Win publishes a screen print, vibration,
 * "SaveLevelCache" and "GameState_Win", adds 150 gold and stops the ball. Lose plays a die sound,
 * publishes a print, enables replay through ReviveManager and kills the ball. The other states
 * only report to Lua.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class gameResult : SingletonMono<gameResult> {
    public string jumpSound;
    public string landSound;
    /// <summary>
    /// 游戏状态
    /// </summary>
    private EGameState eGameState;

    /// <summary>
    /// 复活
    /// </summary>
    private CSPublicSubscribeSystem reviveManagerCSPublicSubscribeSystem;

    /// <summary>
    /// 震动
    /// </summary>
    private CSPublicSubscribeSystem zhendongCSPublicSubscribeSystem;
    /// <summary>
    /// 加载工具
    /// </summary>
    private CSPublicSubscribeSystem LoadLevelCSPublicSubscribeSystem;
  
    private float progress;
    public Slider slider;
    public Text text;
    public ball target;
    public float starX = 0.439f;
    public float endX = 41f;
    private float length;
    private float curLength;
    public EGameState GameState {
        get {
            return eGameState;
        }
    }
    /// <summary>
    /// Returns the inherited subscribe system; GameUI subscribes to "GameState_Win" through it.
    /// </summary>
    public CSPublicSubscribeSystem getPublicSubscribeSystem {

        get {
            return cSPublicSubscribeSystem;
        }
    }
    public float Progress
    {
        get
        {
            return progress;
        }
        set
        {
            // Assigning the current value is a no-op.
            if (value == progress)
            {
                return;
            }

            progress = value;
        }
    }

    protected override  void Awake() {
        base.Awake();
    }
    void Start() {
        LoadLevelCSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get("LoadLevel", "CS") as CSPublicSubscribeSystem;
        reviveManagerCSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get("ReviveManager", "CS") as CSPublicSubscribeSystem;
        length = endX - starX;
        target.collisionEnter2DEvent += OnTargetCollisionEnter2D;
        target.collisionExit2DEvent += OnTargetCollisionExit2D;

        // Win and Lose act only while the state is Start, so they depend on this call.
        setGameState(EGameState.Start);
        zhendongCSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get("ZhenDong", "CS") as CSPublicSubscribeSystem;
    }

    protected  override void OnDestroy()
    {
        // Removes the "gameResult" entries for both the CS and the Lua side from the adapter
        // registry.
        Singleton<AdapterPublicSubscribeSystem>.Instance.Remove("gameResult", "CS");
        Singleton<AdapterPublicSubscribeSystem>.Instance.Remove("gameResult", "Lua");
    }

    // Update is called once per frame
    void Update () {
	
	}

	public void setSlider(float progress)
    {
        // Clamps to 0..100, so GameUI's negative or over-100 percentages are stored as the nearest
        // bound.
        Progress = Mathf.Clamp(progress,0.0f,100.0f);
    }
    public void OnTargetCollisionEnter2D(Collision2D collision, Collider2D foothold)
    {
        if (foothold != null&&foothold.gameObject)
        {
            // Layer 9 is matched but does nothing; any other layer is ignored.
            switch (foothold.gameObject.layer)
            {
                case 8:
                    setGameState(EGameState.Lose);
                    break;
                case 9:

                    break;
                case 11:
                    setGameState(EGameState.Win);

                    break;
            }
        }
    }
    private void OnTargetCollisionExit2D(Collision2D collision, Collider2D foothold)
    {
    }
    /// <summary>
    /// 设置当前游戏
    /// </summary>
    /// <param name="eGameState"></param>
    public void setGameState(EGameState eGameState)
    {
        // The handler runs before eGameState is updated, so inside a handler eGameState still
        // holds the previous state, which the Start checks below depend on.
        if (this.eGameState != eGameState)
        {
            switch (eGameState)
            {
                case EGameState.None:
                    GameState_None();
                    break;
                case EGameState.Start:
                    GameState_Start();
                    break;
                case EGameState.Playing:
                    GameState_Playing();
                    break;
                case EGameState.Win:
                    GameState_Win();
                    break;
                case EGameState.Lose:
                    GameState_Lose();
                    break;
                case EGameState.End:
                    GameState_End();
                    break;
            }
            this.eGameState = eGameState;

        }
    }

    public void sendStateToLua(EGameState eGameState)
    {

        // Sends the state's enum name together with the current progress percent.
        LuaManager.Instance.CallFunction("GameMain.sendStateToLua", eGameState.ToString(), Progress);
         
    }

    private void GameState_None()
    {
        sendStateToLua(EGameState.None);

    }

    private void GameState_Start()
    {
        sendStateToLua(EGameState.Start);

    }

    private void GameState_Playing()
    {
        sendStateToLua(EGameState.Playing);
    }

    private void GameState_Win()
    {
        // Only a change from Start counts; reaching Win from Playing or Lose does nothing here,
        // although setGameState still stores Win.
        if (! eGameState.Equals(EGameState.Start))
        {
            return;
        }
        SingletonMono<WebPrint>.Instance.getPublicSubscribeSystem.Publish("PrintScreen", EGameState.Win, 3);
      
        //震动
        zhendongCSPublicSubscribeSystem.Publish("ContinuousZhenDong");

        // LoadLevel's SaveLevelCache handler saves the index of the next level.
        LoadLevelCSPublicSubscribeSystem.Publish("SaveLevelCache");
        // GameUI's handler fills the progress bar and unsubscribes.
        this.cSPublicSubscribeSystem.Publish("GameState_Win");
        SingletonMono<goldManager>.Instance.addGold(150);

        target.enabled = false;
        target.stopRigidbody();
    }

    private void GameState_Lose()
    {
        if (!eGameState.Equals(EGameState.Start))
        {
            return;
        }
        // Random.Range with int arguments excludes the maximum, so ri is 1 or 2: 1 plays "die" and
        // 2 plays "die2". The same ri is passed to the print.
        int ri = Random.Range(1,3);
        string sound = "die";
        if (ri>1)
        {
            sound = sound + ri; 
        }
        SoundManager.Instance.PlaySound(sound);
        SingletonMono<WebPrint>.Instance.getPublicSubscribeSystem.Publish("PrintScreen", EGameState.Lose, ri);
        reviveManagerCSPublicSubscribeSystem.Publish("OnEnableRePlay");
        target.enabled = false;
        target.stopRigidbody();
        SingletonMono<ball>.Instance.Die();
    }
    private void GameState_End()
    {
        sendStateToLua(EGameState.End);
    }

    public void reStart()
    {
        SingletonMono<LoadLevel>.Instance.ReStart();
    }

    public void nextStart()
    {
        SingletonMono<LoadLevel>.Instance.nextStart();
    }
}
