/*
 * Copies the assigned sprite onto the SpriteRenderer each time the component is enabled, in the
 * editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class loadSprite : MonoBehaviour {
    public Sprite sprite;
    private void OnEnable()
    {
        GetComponent<SpriteRenderer>().sprite = sprite;
    }
}
