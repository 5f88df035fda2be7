/*
 * Plays a coin's spin and pickup animations through its tk2d animator, choosing the big-coin or
 * normal clips by flag. Pickup sounds play only when sound is on in the config. Once a pickup clip
 * ends, the coin object deactivates itself.
 */
using UnityEngine;

public class CoinObjectManager : MonoBehaviour {
    public AudioClip coinSound;
    public AudioClip bigCoinSound;

    tk2dSpriteAnimator _anim;

    void Awake () {
        // The animator is cached in Awake so play calls work before Start.
        _anim = gameObject.GetComponent<tk2dSpriteAnimator>();
    }

    void Start () {
        
    }

    public void playTurnAnimation (bool isBigCoin = false) {
        if (isBigCoin) {
            _anim.Play("coin2_turn");
        } else {
            _anim.Play("coin_turn");
        }
    }

    public void playGetAnimation(bool isBigCoin = false) {
        if (isBigCoin) {
            if (GameData.getInstance().configInfo.isOnSound) {
                GetComponent<AudioSource>().PlayOneShot(bigCoinSound);
            }
            _anim.Play("coin2_get");
        } else {
            if (GameData.getInstance().configInfo.isOnSound) {
                GetComponent<AudioSource>().PlayOneShot(coinSound);
            }
            _anim.Play("coin_get");
        }
        
        // This assignment replaces any earlier completion handler on the animator.
        _anim.AnimationCompleted = _completeGetAnimation;
    }

    public void playFastGetAnimation (bool isBigCoin = false) {
        if (isBigCoin) {
            if (GameData.getInstance().configInfo.isOnSound) {
                GetComponent<AudioSource>().PlayOneShot(bigCoinSound);
            }
            _anim.Play("coin2_get");
        } else {
            if (GameData.getInstance().configInfo.isOnSound) {
                GetComponent<AudioSource>().PlayOneShot(coinSound);
            }
            // The fast variant changes only the normal coin's clip; a big coin plays the same clip
            // as in playGetAnimation.
            _anim.Play("coin_get_fast");
        }
        
        _anim.AnimationCompleted = _completeGetAnimation;
    }

    void _completeGetAnimation (tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip) {
        gameObject.SetActive(false);
    }
}
