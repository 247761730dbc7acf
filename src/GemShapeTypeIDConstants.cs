/// <summary>
/// 宝石形状 (EquipGemGDS.SHAPE); a round socket takes a gem of any shape.
/// </summary>
public enum GemShapeTypeIDConstants
{
    ROUND = 1,
}
