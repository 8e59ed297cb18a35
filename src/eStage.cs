/// <summary>
/// Four stages, numbered 0 to 3 in order.
/// </summary>
public enum eStage
{
    STAGE_1 = 0,
    STAGE_2,
    STAGE_3,
    STAGE_4
}
