/*
 * Attaches one value from a fixed list of custom tags to a GameObject through TagThis, so an
 * object can carry a category beyond Unity's single built-in tag. The class has no behaviour; it
 * only stores the value.
 */
using UnityEngine;

public class CustomTagClass : MonoBehaviour
{
    /// <summary>
    /// Values are numbered by position from zero, and Unity serializes enum fields by that number,
    /// so inserting or reordering entries shifts every later name and makes scenes and prefabs
    /// already set in the Inspector point at different tags; add new names only at the end.
    /// </summary>
    public enum CustomTags
    {
        Pit, Item, Obstacle, Chunk, FallObject, LevelButton, Objective, Fly, Immune, Coin, Rolling, AnimTag, SetOnGround, Bullet, CamHight, LevelComp, PlantsOne, AdaviDongaLane, CliffPointed,
        CliffRoundPoint, CliffGrassOne, GrassOne, StoneOne, TreeConE, TreeConC, BushTwoA, BushTwoC, RockOneA, RockFourA, AdaviDongaTerrain,
        Cave, LaneModel, CommonLevelPlane, DeadTreeOne, GrassOrange, RockOne, RockTwo, BigTree, MEP_Oak_05, TreeNewTwo, RockNewOne, MEP_Shack_06_LP, MEP_Shack_02_LP_1,
        MEP_Shack_02_LP_1Orange, RockTwoOrange, RockOneOrange, RockNewOneOrange, Rock1Orange,
        Plane, TreeOne, GrassKhaidi, TreeTwo, Train, Bridge, DeadEnd, Lane, Desert_Tree, RailwayTrack, DesertCliffOne, DesertCliffTwo, DesertCliffThree, DesertCactusOne,
        CliffOne, CliffTwo, CliffThree, CliffFour, SnowTreeOne, LaneModelone,
        Tree1, Tree2, Bush, Deadtree, Palm, flowers, Rock1,
        CaveBnw, DeadTreeOneBnw, GrassOrangeBnw, RockOneBnw, RockTwoBnw, BigTreeBnw, TreeNewOneBnw, TreeNewTwoBnw, RockNewOneBnw, HutBnw, HutTwoBnw,
        LaneModelBnw, NewGrassAdavi,
        Cloud, ym, FootPath, CityLaneBigRoad, CityLight, Big_Ghetto_Block_03, Big_Ghetto_Block_01, Hangar, SideStrip, StreetLight, Harbor_props_01, kontener_lp_002,
        kontener_lp_green, kontener_multi, kontener_red, kontener_YELLOW, crane1, Crane2, crane3, cargo_ship, DockLane, ship_small3, Pipes, Old_factory, Oil_Chimney_03,
        Oil_Tank_05, DockBase, StairsMetal, pier1,
        CaveTwo, MEP_Tree_02_b, MEP_Tree_01_f, CliffDoorOnlyHP, House_heightMEP_Shack_03_LP, MEP_Shack_02_HP, Shack_04_HP, CliffBorder1, FlowersOne, TwigsTwo, hh, GrassKonda,
        TurningRailwayTrack
    }

    /// <summary>
    /// Set in the Inspector; left unset it is Pit, the first entry.
    /// </summary>
    public CustomTags TagThis;

  
    
}
