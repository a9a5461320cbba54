/*
 * Animated UI part contract: read open state, toggle it, get or set duration.
 */
using UnityEngine;

namespace UITween
{
    public interface IAniamtionPartProxy
    {
        bool IsObjectOpened();

        void ChangeStatus();

        void SetAniamtioDuration(float duration);

        float GetAnimationDuration();
    }
}
