/// <summary>
/// One gem (GDS_equip_gem). GEM_BUFF holds its buffs as JSON pairs, e.g. "[[101,12.5]]".
/// </summary>
public class EquipGemGDS
{
	public int GEM_ID;
	public int GEM_CLASS;
	public int SHAPE;
	public int GEM_LEVEL;
	public int COMPOSE_TO_ID;
	public string GEM_BUFF;

	/// <summary>
	/// Each entry is {property type, value}.
	/// </summary>
	public void ParseGemBuff(out float[][] buff)
	{
		buff = JsonUtil.ToObject<float[][]>(GEM_BUFF);
	}
}
