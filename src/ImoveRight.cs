using DG.Tweening;
using UnityEngine;

public class ImoveRight : MonoBehaviour {
    public float moveXVla;
    public float moveTime;
	// Use this for initialization
	void Start () {
        // Moves back and forth along local x by moveXVla forever. The range is measured from the
        // position at Start.
        transform.DOLocalMoveX(transform.localPosition.x + moveXVla, moveTime).SetLoops(-1, LoopType.Yoyo);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
