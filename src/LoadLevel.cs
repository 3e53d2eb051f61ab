/*
 * Loads and swaps level prefabs named "bg_" plus an index. Awake restores the saved index, adds a
 * ReviveManager, subscribes to "SaveLevelCache" and loads the UI scene bundle, whose UIGameScene
 * supplies maxIndex. nextStart, ReStart and Continue destroy the current level instance and
 * request the level by name. GetGameObject instantiates it from LevelDic if cached and otherwise
 * loads its asset bundle. Both paths end in LoadPlayerOver, which starts Map.StartInit. isContinue
 * is read by Map to choose between the first revive point and the saved one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 加载关卡
/// </summary>
public class LoadLevel : SingletonMono<LoadLevel>
{
    /// <summary>
    /// Default of 2 applies until InitMaxIndex overwrites it after the UI bundle loads.
    /// </summary>
    public int maxIndex=2;

    public int currentIndex;

    private Transform game;
    private string resName = "bg_";

    /// <summary>
    /// Keyed by lower-case resource id and filled only in onLoaderCompleteHandler.
    /// </summary>
    Dictionary<string, GameObject> LevelDic = new Dictionary<string, GameObject>();

    public bool isContinue;

    protected override void Awake() {
        base.Awake();
        //复活
        gameObject.AddComponent<ReviveManager>();
        // Falls back to level 0 when nothing has been saved.
        currentIndex = PlayerPrefs.GetInt("currentIndex", 0);
        

        SaveLevelCacheFun = cSPublicSubscribeSystem.Subscribe("SaveLevelCache", SaveLevelCache);

        LoadUIGameScene();
    }

    public void LoadUIGameScene()
    {
        ResourceInfo info = ResourceManager.getInfoById("uigamescene");
        if (info != null)
        {
           LoaderManager.instance().loadInfo(info, onLoadUIGameScene);
        }
        else
        {
            LogUtil.debug("加载UIGameScene失败");
        }
    }

    private void onLoadUIGameScene(ResourceInfo info)
    {
        AssetBundleInfo _assetBundleInfo = info as AssetBundleInfo;
        if (_assetBundleInfo != null)
        {
            GameObject obj = _assetBundleInfo.assetBundle.LoadAsset<GameObject>(info.id);
            // The UIGameScene singleton read by InitMaxIndex is expected to exist once this
            // instance is created.
            uIGameSceneGo = GameObject.Instantiate(obj);
            uIGameSceneGo.transform.position = Vector3.zero;
            uIGameSceneGo.transform.localScale = Vector3.one;
            InitMaxIndex();

            
        }
    }

    private void InitMaxIndex()
    {
        maxIndex = SingletonMono<UIGameScene>.Instance.MaxLevel;
    }

    /// <summary>
    /// Orders numeric strings by value, so "9" sorts before "10"; int.Parse throws on text that is
    /// not an integer.
    /// </summary>
    public class NumericStringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            int a = int.Parse(x);
            int b = int.Parse(y);
            if (a < b)
            {
                return -1;
            }
            else if (a == b)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

    private object SaveLevelCacheFun;
    private GameObject uIGameSceneGo;

    void Start()
    {

    }
    protected override void OnDestroy() {

        cSPublicSubscribeSystem.RemoveLitener(SaveLevelCacheFun);
        base.OnDestroy();
       


    }
    /// <summary>
    /// 自动计数，为了方便测试，自动载入下一关
    /// </summary>
    public void nextStart()
    {
        if (game)
        {
            GameObject.Destroy(game.gameObject);
        }
        currentIndex++;
        // Wraps past the last level: with maxIndex 3, index 2 becomes 3 % 3 = 0.
        currentIndex %= maxIndex;
        string tName = resName + currentIndex;
        isContinue = false;
        GetGameObject(tName);
    }
    /// <summary>
    /// 加载关卡
    /// </summary>

    public void ReStart()
    {
        if (game)
        {
            GameObject.Destroy(game.gameObject);
        }
        string tName = resName + currentIndex;
        isContinue = false;
        GetGameObject(tName);

    }
    /// <summary>
    /// 加载关卡
    /// </summary>
    public void Continue()
    {
        if (game)
        {
            GameObject.Destroy(game.gameObject);
        }
        string tName = resName + currentIndex;
        // Makes Map spawn the ball at ReviveManager's saved position instead of the level start.
        isContinue = true;
        GetGameObject(tName);
    }

    public void GetGameObject(string name) {
      
         

        GameObject tObj = null;
        string idName = name.ToLower();
        // A cache hit instantiates synchronously; a miss goes through the loader callback instead.
        if (LevelDic.TryGetValue(idName, out tObj))
        {
            game = GameObject.Instantiate(tObj).transform;
            game.transform.position = Vector3.zero;
            game.transform.localScale = Vector3.one;
            LoadPlayerOver();

        }
        else {
            AssetBundleLoad(name);
        }

    
    }
    public void AssetBundleLoad(string name)
    {
        string idName = name.ToLower();
        ResourceInfo info = ResourceManager.getInfoById(idName);
        if (info != null)
        {

            LoaderManager.instance().loadInfo(info, onLoaderCompleteHandler);
        }
        else
        {
            LogUtil.debug("预加载" + name + "资源为空!!");
        }
    }

    public bool isGameObject(string name) {
        GameObject tObj = null;
        string idName = name.ToLower();
        if (LevelDic.TryGetValue(idName, out tObj))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //! 下载回调
    public void onLoaderCompleteHandler(ResourceInfo info)
    {
        AssetBundleInfo _assetBundleInfo = info as AssetBundleInfo;
        if (_assetBundleInfo != null)
        {
            GameObject tObj= _assetBundleInfo.assetBundle.LoadAsset<GameObject>(info.id);
            // When the id is already cached, the loaded asset is neither cached again nor
            // instantiated.
            if (!isGameObject(info.id)) {
                LevelDic.Add(info.id, tObj);
                game = GameObject.Instantiate(tObj).transform;
                game.transform.position = Vector3.zero;
                game.transform.localScale = Vector3.one;
                LoadPlayerOver();
            }
        }


    }
    /// <summary>
    /// 保存关卡数据
    /// </summary>
    public void SaveLevelCache()
    {
        // Stores the next level rather than the current one: with maxIndex 3 and currentIndex 2 it
        // saves 0. currentIndex itself is left unchanged.
        PlayerPrefs.SetInt("currentIndex", (currentIndex + 1) % maxIndex);

    }

    /// <summary>
    /// 是否是最后一关
    /// </summary>
    /// <returns></returns>
    public bool isLastLevel()
    {
        // True only when currentIndex equals maxIndex - 1.
        return maxIndex - 1 - currentIndex == 0;
    }

    public void LoadPlayerOver()
    {
        // "1001" is used as the player resource key when none has been saved.
        StartCoroutine(SingletonMono<Map>.Instance.StartInit(PlayerPrefs.GetString("UseingSkipKey", "1001")));
    }



    // Update is called once per frame
    void Update () {
	
	}
}
