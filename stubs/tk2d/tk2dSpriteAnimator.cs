// Stand-in for 2D Toolkit's tk2dSpriteAnimator: there are no frames, so a clip "plays" for a short simulated time
// (PlayTime seconds of Time.deltaTime), then stops and calls AnimationCompleted, so code waiting on it goes on.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    // How long every clip plays, in simulated seconds.
    private const float PlayTime = 0.5f;

    // Called when a clip has played to its end (not when it is stopped).
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    private readonly Dictionary<string, tk2dSpriteAnimationClip> clipsByName = new Dictionary<string, tk2dSpriteAnimationClip>();
    private tk2dSpriteAnimationClip currentClip;
    private bool playing;
    private float clipTime;
    private tk2dBaseSprite _sprite;

    // The sprite this animator drives: the tk2dBaseSprite on the same object (one is added if the object has none,
    // as tk2d's animator always sits on a sprite).
    public tk2dBaseSprite Sprite
    {
        get
        {
            if (_sprite == null)
            {
                _sprite = GetComponent<tk2dBaseSprite>();
                if (_sprite == null)
                    _sprite = gameObject.AddComponent<tk2dSprite>();
            }
            return _sprite;
        }
    }

    // Plays the current clip (the default one, named "", if none was played yet).
    public void Play()
    {
        Play(currentClip != null ? currentClip : GetClipByName(string.Empty));
    }

    // Does not restart the clip if it is already playing.
    public void Play(string name)
    {
        Play(GetClipByName(name));
    }

    private void Play(tk2dSpriteAnimationClip clip)
    {
        if (playing && clip == currentClip)
            return;
        PlayFrom(clip);
    }

    // Plays the current clip again from the start (there are no frames here).
    public void PlayFromFrame(int frame)
    {
        PlayFrom(currentClip != null ? currentClip : GetClipByName(string.Empty));
    }

    public void Stop()
    {
        playing = false;
    }

    public bool IsPlaying(string name)
    {
        return playing && currentClip != null && currentClip.name == name;
    }

    // There are no frames here, so the frame is not kept.
    public void SetFrame(int currentFrame)
    {
    }

    private void PlayFrom(tk2dSpriteAnimationClip clip)
    {
        currentClip = clip;
        clipTime = 0f;
        playing = true;
    }

    private tk2dSpriteAnimationClip GetClipByName(string name)
    {
        tk2dSpriteAnimationClip clip;
        if (!clipsByName.TryGetValue(name, out clip))
        {
            clip = new tk2dSpriteAnimationClip { name = name };
            clipsByName[name] = clip;
        }
        return clip;
    }

    void Update()
    {
        if (!playing)
            return;

        clipTime += Time.deltaTime;
        if (clipTime < PlayTime)
            return;

        playing = false;
        if (AnimationCompleted != null)
            AnimationCompleted(this, currentClip);
    }
}
