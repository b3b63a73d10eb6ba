/*
 * Collects tag-name constants and resolves layer indices once in Awake into static fields, so
 * other code can compare tags and layers without repeating string lookups. Until an instance has
 * woken, every static layer field reads 0, which is also the Default layer index.
 */
using UnityEngine;

public class TagLayerManager : UnityEngine.MonoBehaviour
{
    public const string Tag_Player = "Player";
    public const string Tag_Pet = "Pet";
    public const string Tag_Enemy = "Enemy";
    public const string Tag_Map = "Map";
    public const string Tag_Scene_Organ = "Organ";
    public const string Tag_Grass = "Scene_Grass";
    public const string Tag_Scene_Ground = "Scene_Ground";
    public const string Tag_Scene_BengChuang = "Scene_BengChuang";
    public const string Tag_Scene_AddScore = "Scene_AddScore";
    public const string Tag_Scene_Barell = "Scene_Barell";
    public const string Tag_Scene_HuaGan = "Scene_HuaGan";
    public const string Tag_Scene_PassLevel = "Scene_PassLevel";
    public const string Tag_Scene_dici = "Scene_dici";
    public const string Tag_Scene_Tengman = "Scene_Tengman";
    public const string Tag_Scene_OperationBox = "Scene_OperationBox";
    public const string Tag_Scene_DiaoHuan = "Scene_DiaoHuan";
    public const string Tag_Scene_AddHP = "Scene_AddHP";
    public const string Tag_Scene_Collect = "Scene_Collect";
    public const string Tag_Scene_SnowBall = "SnowBall";
    public const string Tag_Box1 = "Box1";
    public const string Tag_Box2 = "Box2";
    public const string Tag_Box3 = "Box3";
    public const string Tag_Scene_SafeBall = "Scene_SafeStone";
    public const string Tag_Scene_DropOrgan = "DropOrgan";
    public const string Tag_Scene_Scene_Boom = "Scene_Boom";
    public const string Tag_Lts_DaoJu = "Lts_daoju";//炼体士道具
    /// <summary>
    /// When a layer name exists, the resolved index falls between 0 and 31.
    /// </summary>
    public static int Layer_Default;
    public static int Layer_Player;
    public static int Layer_SkillEffect;
    public static int Layer_Ground;
    public static int Layer_OperationBox;
    public static int Layer_Pet;
    public static int Layer_Map;
    public static int Layer_Tengwan;
    public static int Layer_Enemy;
    public static int Layer_Snow;
    public static int Layer_Promp;
    public static int Layer_Box3;
    public static int Layer_Guide;
    public static int Layer_LTSAirWall;//炼体士空气墙
    LayerMask mask;
    /// <summary>
    /// Holds the most recently awoken instance; a second instance overwrites it and resolves the
    /// same layers again.
    /// </summary>
    public static TagLayerManager s_tagLayerMgr = null;

    void Awake()
    {
        s_tagLayerMgr = this;
        // NameToLayer returns -1 for a name that is not defined in the project's layer settings,
        // so a missing layer appears as -1 rather than as an error.
        Layer_Default = LayerMask.NameToLayer("Default");
        Layer_Player = LayerMask.NameToLayer("Player");
        Layer_SkillEffect = LayerMask.NameToLayer("SkillEffect");
        Layer_Ground = LayerMask.NameToLayer("Ground");
        Layer_OperationBox = LayerMask.NameToLayer("OperationBox");
        Layer_Pet = LayerMask.NameToLayer("Pet");
        // Map, Enemy and Snow reuse tag constants as layer names, so renaming one of those tags
        // also changes which layer is looked up; Snow resolves the layer named SnowBall.
        Layer_Map = LayerMask.NameToLayer(Tag_Map);
        Layer_Enemy = LayerMask.NameToLayer(Tag_Enemy);
        Layer_Snow = LayerMask.NameToLayer(Tag_Scene_SnowBall);
        Layer_Promp = LayerMask.NameToLayer("Promp");
        Layer_Box3 = LayerMask.NameToLayer("Box3");
        Layer_Guide = LayerMask.NameToLayer("Guide");
        Layer_LTSAirWall = LayerMask.NameToLayer("LTSAirWall");
    }
}
