// Stand-in for the Spine runtime's (Esoteric Software, spine-csharp) Skeleton, ExposedList<T>,
// Event and AtlasPage (the runtime is not available here). The game's copied Spine files
// (src/Spine) and ISkeletonAnimation.cs only name these types; no skeleton data exists.
namespace Spine
{
    /// <summary>A skeleton instance; holds nothing here (no skeleton data exists).</summary>
    public class Skeleton
    {
    }

    /// <summary>spine-csharp's list with its backing array exposed.</summary>
    public class ExposedList<T>
    {
    }

    /// <summary>A key event fired by an animation timeline.</summary>
    public class Event
    {
    }

    /// <summary>One texture page of a texture atlas.</summary>
    public class AtlasPage
    {
    }
}
