/*
 * Defines a serializable named snapshot of position, scale and rotation, and an interface for
 * animation parts that toggle open state and expose a duration.
 */
using UnityEngine;

[System.Serializable]
public struct Items
{
    public string Name;
    public Vector3 Position;
    public Vector3 Scale;
    public Vector3 Rotation;
}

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
