/*
 * Serializable comm line bundling audio, caption and video; alignment and speaker are excluded
 * from Unity serialization.
 */
using UnityEngine;
using UnityEngine.Video;

[System.Serializable]
public struct CommLine
{
    public AudioClip audio;
    public string caption;
    public VideoClip video;

    [System.NonSerialized]
    public Alignment alignment;

    [System.NonSerialized]
    public string speaker;

}
