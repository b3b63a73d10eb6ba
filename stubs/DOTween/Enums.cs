// Stand-in for DOTween's (Demigiant, DG.Tweening) enums Ease, RotateMode, PathType, PathMode and
// AxisConstraint (the library is not available here). Only the values the game uses.
namespace DG.Tweening
{
    /// <summary>Ease curves; the formulas are in EaseManager.</summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InBack,
        OutBack,
        OutBounce,
    }

    public enum RotateMode
    {
        /// <summary>Each axis turns the shortest way (at most 180 degrees).</summary>
        Fast,
        /// <summary>Each axis turns the full difference, so -360 is a whole turn.</summary>
        FastBeyond360,
    }

    public enum PathType
    {
        Linear,
        /// <summary>Curved through the points in DOTween; followed as straight segments here.</summary>
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }

    /// <summary>Values as in DOTween (flags); only the ones used.</summary>
    public enum AxisConstraint
    {
        None = 0,
        Y = 4,
    }
}
