using UnityEngine;

/// <summary>
/// Frame animation of the lobby scenery; the frames are art, so only the playing state is kept. No sub-parts.
/// </summary>
public class PlayFrameBySprites : MonoBehaviour
{
    private bool mIsPlaying;

    public void Play()
    {
        mIsPlaying = true;
    }

    public void Stop()
    {
        mIsPlaying = false;
    }
}
