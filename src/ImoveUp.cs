using DG.Tweening;
using UnityEngine;

public class ImoveUp : MonoBehaviour {
    private Rigidbody2D rigidbody2;
    public float moveYVla;
    public float moveTime;

	// Use this for initialization
	void Start () {
        // Moves up and down along local y by moveYVla forever, measured from the position at
        // Start.
        transform.DOLocalMoveY(transform.localPosition.y+moveYVla, moveTime).SetLoops(-1, LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
