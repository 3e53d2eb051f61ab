/*
 * Enables its AudioSource on Start only when "music_Key" has been saved with a value other than
 * -1. It registers with SoundManager so setMusic can switch it and unregisters on destroy.
 */
using UnityEngine;

public class logoSound : MonoBehaviour {
    private AudioSource AudioSource;


    void Start () {
        AudioSource = GetComponent< AudioSource>();
        // An unsaved key returns -1, so the audio starts disabled.
        AudioSource.enabled = PlayerPrefs.GetInt("music_Key",-1) != -1;

        SoundManager.Instance.addLogoSounds(this);

    }
    public void setMusic(bool enable) {
        AudioSource.enabled = enable;

    }
    private void OnDestroy() {
        SoundManager.Instance.removeLogoSounds(this);
    }
}
