/*
 * PlaySound looks the id up in the resource list, has LoaderManager load its bundle once and keep
 * it on the info, then plays the bundle's asset named as the id on the AudioSource made in Awake;
 * loadInfo calls back at once, so the sound starts within PlaySound.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : SingletonMono<SoundManager>
{
    public List<logoSound> logoSounds = new List<logoSound>();
    private AudioSource audioSource;

    protected override void Awake()
    {
        base.Awake();
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Loads the sound of the resource list named name and plays it once.
    /// </summary>
    public void PlaySound(string name)
    {
        LoaderManager.instance().loadInfo(ResourceManager.getInfoById(name), (info) =>
        {
            audioSource.PlayOneShot((info as AssetBundleInfo).assetBundle.LoadAsset<AudioClip>(info.id));
        });
    }

    public void addLogoSounds(logoSound sound)
    {
        logoSounds.Add(sound);
    }

    public void removeLogoSounds(logoSound sound)
    {
        logoSounds.Remove(sound);
    }
}
