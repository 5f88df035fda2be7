/*
 * Shows a combo banner animation for one of four combo levels, mapping each level to its tk2d
 * clip. The object activates itself to play and deactivates when the clip finishes.
 */
using UnityEngine;

public class ComboEffectManager : MonoBehaviour {
    public enum COMBO_TYPE {
        NICE,
        WOW,
        AMAZING,
        INFINITE
    }

    tk2dSpriteAnimator  _anim;

    void Awake () {
        _anim = gameObject.GetComponent<tk2dSpriteAnimator>();
        // The handler is set once here, so every clip this animator completes hides the object.
        _anim.AnimationCompleted = _completeComboAnimation;
    }

    void Start () {
        
    }

    public void playAnimation (COMBO_TYPE type) {
        // Activated first so the animation can play even if the object was hidden after its last
        // combo.
        gameObject.SetActive(true);
        string animName = string.Empty;

        switch (type) {
            case COMBO_TYPE.NICE:
                animName = "combo_nice";
                break;
            case COMBO_TYPE.WOW:
                animName = "combo_wow";
                break;
            case COMBO_TYPE.AMAZING:
                animName = "combo_amazing";
                break;
            case COMBO_TYPE.INFINITE:
                animName = "combo_infinite";
                break;
        }

        _anim.Play(animName);
    }

    void _completeComboAnimation (tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip) {
        gameObject.SetActive(false);
    }
}
