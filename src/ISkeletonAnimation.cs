/*
 * Contract for a Spine skeleton component exposing its Skeleton, a LateUpdate step and three
 * bone-update events.
 */
using Spine;
using Spine.Unity;

public interface ISkeletonAnimation
{
    event UpdateBonesDelegate UpdateLocal;
    event UpdateBonesDelegate UpdateWorld;
    event UpdateBonesDelegate UpdateComplete;


    void LateUpdate();
    Skeleton Skeleton { get; }
}

public delegate void UpdateBonesDelegate(SkeletonRenderer skeletonRenderer);
