/*
 * Plays a one-shot train effect on a tk2d sprite animator. initTrainEffect must run before
 * playEffectAnimation, because it rotates the object for the corner and builds the clip name. When
 * the clip finishes, the completion callback hides the object and resets its rotation, so the next
 * init starts from identity. isUse is true only between play and stop.
 */
using UnityEngine;

public class TrainEffectManager : MonoBehaviour {
    public bool isUse
    {
        get
        {
            return _isUse;
        }
    }

    private bool _isUse = false;

    private tk2dSpriteAnimator _anim;

    private string _aniName = string.Empty;

    // Use this for initialization
    void Awake () {
        _anim = GetComponent<tk2dSpriteAnimator>();
        // Registered once in Awake so every finished clip routes to the completion handler.
        _anim.AnimationCompleted = _completePlayEffectAnimation;
    }

    public void initTrainEffect(GameData.CORNER_TYPE cornerType, GameData.TRAIN_ID trainID, float speed)
    {
        switch (cornerType)
        {
            case GameData.CORNER_TYPE.LEFT_UP:

                break;
            case GameData.CORNER_TYPE.RIGHT_UP:
                // Rotate adds to the current rotation. LEFT_UP keeps it unchanged.
                transform.Rotate(0f, 0f, 90f);
                break;
            case GameData.CORNER_TYPE.UP_LEFT:
                transform.Rotate(0f, 0f, 180f);
                break;
            case GameData.CORNER_TYPE.UP_RIGHT:
                transform.Rotate(0f, 0f, 270f);
                break;
        }

        // The clip name comes from the enum member's name, so the animation library needs a clip
        // with that exact name.
        _aniName = "train_" + trainID.ToString() + "_effect";
    }

    public void playEffectAnimation()
    {
        _isUse = true;
        gameObject.SetActive(true);
        GetComponent<tk2dSpriteAnimator>().Play(_aniName);
    }

    public void stopEffectAnimation()
    {
        _isUse = false;
        // This does not reset rotation; only the completion handler does.
        gameObject.SetActive(false);
    }

    private void _completePlayEffectAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
    {
        stopEffectAnimation();
        transform.localRotation = Quaternion.identity;
    }

}
