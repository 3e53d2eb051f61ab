/*
 * Holds the layout of the loaded level: revive points (sorted by x so the first is the start),
 * registered grounds, the finish position and the spawned ball object. StartInit, started by
 * LoadLevel, loads the player asset, destroys any existing ball, sorts the revives, spawns the new
 * ball under "ballParent" and publishes "InitPos" with the spawn position. It then sets start and
 * end, moves the camera and calls GameUI.Init. ChanglePlayer does the same swap without sorting,
 * camera or UI setup. setTrigger and setCollision forward to every registered ground.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Map : SingletonMono<Map> {
    /// <summary>
    /// 复活点
    /// </summary>
    public List<Vector3> revives;
 
    public Vector3 startPos;//准备初始化的起点
    public Vector3 endPos;//准备初始化的endPos
    /// <summary>
    /// 地面集合
    /// </summary>
    private List<Ground> grounds = new  List<Ground>();

    private Transform ballParent;
    private Vector3 ballScale;
    private Transform ballObj;

    protected override void Awake() {
        base.Awake();
        // Created here, so addRevives must not be called before Awake.
        revives = new List<Vector3>();
        gameObject.AddComponent<StarPropManage>();
        


    }

    public void ChanglePlayer(string playerName)
    {
        ResourceInfo resInfo = ResourceManager.getInfoById(playerName.ToLower());
        Action<ResourceInfo> action = (info) =>
        {
            if (SingletonMono<ball>.Instance)
            {
                Destroy(SingletonMono<ball>.Instance.gameObject);
            }

            
            GameObject player = (info as AssetBundleInfo).assetBundle.LoadAsset(playerName) as GameObject;
            ballObj = GameObject.Instantiate(player).transform;
            ballParent = DisplayUtil.FindChild(this.gameObject, "ballParent").transform;
            ballObj.SetParent(ballParent);
            ballObj.transform.position = ballParent.transform.position;
            // Without a LoadLevel the ball is swapped but no "InitPos" is published and start and
            // end keep their old values.
            if (!SingletonMono<LoadLevel>.Instance)
            {
                return;
            }
            Vector3 pos;
            if (SingletonMono<LoadLevel>.Instance.isContinue)
            {
               Vector3 tempPos= SingletonMono<ReviveManager>.Instance.getRevivePostion();
                // Vector3.zero is taken to mean no saved point, so a real revive at the origin
                // falls back to revives[0].
                if (tempPos == Vector3.zero)
                {
                    // revives[0] requires at least one revive point to be registered; an empty
                    // list throws here.
                    pos = revives[0];
                }
                else
                {
                    pos = tempPos;
                }
            }
            else {
                pos = revives[0];
            }
            cSPublicSubscribeSystem.Publish("InitPos", pos);

            setStartPos();
            setEndPos();

        };
        LoaderManager.instance().loadInfo(resInfo, action);
    }

    public IEnumerator StartInit(string playerName) {
        // Waits a frame before looking up the resource info and another before building the load
        // callback.
        yield return null;
        ResourceInfo resInfo = ResourceManager.getInfoById(playerName.ToLower());
        yield return null;
        Action<ResourceInfo> action = (info) =>
        {
            if (SingletonMono<ball>.Instance)
            {
                Destroy(SingletonMono<ball>.Instance.gameObject);
            }

            // Sorting first makes revives[0] the leftmost point: x values 5, -2 and 10 put -2
            // first, which setStartPos then uses.
            sort();
            GameObject player = (info as AssetBundleInfo).assetBundle.LoadAsset(playerName) as GameObject;
            ballObj = GameObject.Instantiate(player).transform;
            ballParent = DisplayUtil.FindChild(this.gameObject, "ballParent").transform;
            ballObj.SetParent(ballParent);
            ballObj.transform.position = ballParent.transform.position;
            // Read through the ball singleton after the new instance exists; ResetBallParent later
            // restores this scale.
            ballScale = SingletonMono<ball>.Instance.transform.localScale;

            Vector3 pos;
            if (SingletonMono<LoadLevel>.Instance.isContinue)
            {
                Vector3 tempPos = SingletonMono<ReviveManager>.Instance.getRevivePostion();
                if (tempPos == Vector3.zero)
                {
                    pos = revives[0];
                }
                else
                {
                    pos = tempPos;
                }
            }
            else
            {
                pos = revives[0];
            }
            cSPublicSubscribeSystem.Publish("InitPos", pos);
            setStartPos();
            setEndPos();
            // Must follow setStartPos, since the camera is placed from startPos.
            setCameraPos();
            // GameUI.Init reads startPos and endPos, so it has to come after they are set.
            SingletonMono<GameUI>.Instance.Init();
        };

        LoaderManager.instance().loadInfo(resInfo, action);

       
    }

    public void setCameraPos() {
        // Only x and y follow the start point; the camera keeps its own z depth.
        Camera.main.transform.position = new Vector3(startPos.x, startPos.y, Camera.main.transform.position.z);
    }

    public CSPublicSubscribeSystem getCSPublicSubscribeSystem()
    {
        return cSPublicSubscribeSystem;
    }
    protected override void OnDestroy() {
        base.OnDestroy();
        grounds.Clear();
        revives.Clear();
        grounds = null;
        revives = null;
    }

    /// <summary>
    /// 添加复活位置
    /// </summary>
    /// <param name="revive"></param>
    public void addRevives(Vector3 revive) {
        // Duplicates are detected by Vector3 equality, so a repeated "addRevive" for the same
        // point adds nothing.
        if (revives.Contains(revive))
        {
            return;
        }
        revives.Add(revive);

    }
    /// <summary>
    /// 排序复活位置
    /// </summary>
    public void sort() {
        revives.Sort(new SortRevives());

    }
    /// <summary>
    /// 设置起始位置
    /// </summary>
    public void setStartPos() {
        startPos = revives[0];
    }
    /// <summary>
    /// 设置结束位置
    /// </summary>
    public void setEndPos()
    {
       
      
         // The finish position is taken from a child named "finish".
         endPos= DisplayUtil.GetChild(this.gameObject, "finish",true).transform.position;



    }
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    ///添加地面
    /// </summary>
    /// <param name="ground"></param>
    public void addGround(Ground ground) {
        if (!grounds.Contains(ground))
        {
            grounds.Add(ground);
        }
       
    }
    /// <summary>
    /// 球的父物体
    /// </summary>
    /// <returns></returns>
    public Transform getBallParent(){
        // Returns the spawned player object, which Ground.ballOut uses as the new parent.
        return ballObj;

    }

    /// <summary>
    /// 重置bell的
    /// </summary>
    public void ResetBallParent() {
        SingletonMono<ball>.Instance.transform.SetParent(ballObj);
        SingletonMono<ball>.Instance.transform.localScale=ballScale;

    }
    /// <summary>
    /// 设置自己所控制的物体触发
    /// </summary>
    public void setTrigger() {
        foreach (Ground ground in grounds) {
            if (ground) {
                ground.setTrigger();
            }
        }

    }
    /// <summary>
    /// 设置自己所控制的物体碰撞
    /// </summary>
    public void setCollision()
    {
        foreach (Ground ground in grounds)
        {
            if (ground)
            {
                ground.setCollision();
            }
        }
    }
}
//! 有小到大
public class SortRevives : IComparer<Vector3> {


    /// <summary>
    /// Compares x only and returns 0 on equal x; List.Sort does not keep the order of equal
    /// elements.
    /// </summary>
    public int Compare(Vector3 x, Vector3 y)
    {

        if (x.x < y.x)
        {
            return -1;
        }
        if (x.x > y.x)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
