/*
 * Builds a castle's look from its level by showing only the child wall sprites listed for that
 * level and giving them a texture for the level's band. Awake must run first: it gathers every
 * child SpriteRenderer once and maps each level number from 1 to 40 to its inspector array.
 * ShowLevel, HideLevel and UpdateColor then all act on that same gathered set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CastleSlot : MonoBehaviour
{
	/// <summary>
	/// Each levelN array lists the pieces visible at castle level N; ShowLevel matches them to the
	/// children by name, not by reference.
	/// </summary>
	public SpriteRenderer[] level1;
	public SpriteRenderer[] level2;
	public SpriteRenderer[] level3;
	public SpriteRenderer[] level4;
	public SpriteRenderer[] level5;
	public SpriteRenderer[] level6;
	public SpriteRenderer[] level7;
	public SpriteRenderer[] level8;
	public SpriteRenderer[] level9;
	public SpriteRenderer[] level10;
	public SpriteRenderer[] level11;
	public SpriteRenderer[] level12;
	public SpriteRenderer[] level13;
	public SpriteRenderer[] level14;
	public SpriteRenderer[] level15;
	public SpriteRenderer[] level16;
	public SpriteRenderer[] level17;
	public SpriteRenderer[] level18;
	public SpriteRenderer[] level19;
	public SpriteRenderer[] level20;
	public SpriteRenderer[] level21;
	public SpriteRenderer[] level22;
	public SpriteRenderer[] level23;
	public SpriteRenderer[] level24;
	public SpriteRenderer[] level25;
	public SpriteRenderer[] level26;
	public SpriteRenderer[] level27;
	public SpriteRenderer[] level28;
	public SpriteRenderer[] level29;
	public SpriteRenderer[] level30;
	public SpriteRenderer[] level31;
	public SpriteRenderer[] level32;
	public SpriteRenderer[] level33;
	public SpriteRenderer[] level34;
	public SpriteRenderer[] level35;
	public SpriteRenderer[] level36;
	public SpriteRenderer[] level37;
	public SpriteRenderer[] level38;
	public SpriteRenderer[] level39;
	public SpriteRenderer[] level40;

	private SpriteRenderer[] rendererList;
	/// <summary>
	/// Keys run 1 to 40, which is why ShowLevel clamps before the lookup.
	/// </summary>
	private Dictionary<int, SpriteRenderer[]> dic;

	private void Awake ()
	{
		// Includes inactive children so hidden wall pieces can be shown later.
		rendererList = GetComponentsInChildren<SpriteRenderer> (true);
		dic = new Dictionary<int, SpriteRenderer[]> {
			{ 1, level1 },
			{ 2, level2 },
			{ 3, level3 },
			{ 4, level4 },
			{ 5, level5 },
			{ 6, level6 },
			{ 7, level7 },
			{ 8, level8 },
			{ 9, level9 },
			{ 10, level10 },
			{ 11, level11 },
			{ 12, level12 },
			{ 13, level13 },
			{ 14, level14 },
			{ 15, level15 },
			{ 16, level16 },
			{ 17, level17 },
			{ 18, level18 },
			{ 19, level19 },
			{ 20, level20 },
			{ 21, level21 },
			{ 22, level22 },
			{ 23, level23 },
			{ 24, level24 },
			{ 25, level25 },
			{ 26, level26 },
			{ 27, level27 },
			{ 28, level28 },
			{ 29, level29 },
			{ 30, level30 },
			{ 31, level31 },
			{ 32, level32 },
			{ 33, level33 },
			{ 34, level34 },
			{ 35, level35 },
			{ 36, level36 },
			{ 37, level37 },
			{ 38, level38 },
			{ 39, level39 },
			{ 40, level40 }
		};
	}
	// 暂时用于创建幽灵的时候
	public void UpdateColor(Color color)
	{
		if(rendererList != null){
			foreach(SpriteRenderer sr in rendererList){
				// Reading .material gives each renderer its own material instance, so the tint
				// affects only this castle.
				sr.material.color = color;
			}
		}
	}
	// 用于解锁完成的时候
	public void ShowLevel (int level)
	{
		// Returns quietly if called before Awake has built the map.
		if (dic == null) {
			return;
		}
		// Levels outside 1 to 40 use the nearest end's pieces, but the texture path uses the raw
		// level.
		int showLevel = Mathf.Clamp (level, 1, 40);
		// For example, level 0 clamps to 1 and shows the level1 pieces, while level 45 shows the
		// level40 pieces.
		SpriteRenderer[] shownPieces = dic [showLevel];
		// For a level outside 1 to 40 this path is empty.
		string mainTexturePath = GetPathByLevel (level);
		foreach (SpriteRenderer renderer in rendererList) {			
			bool isExit = false;
			// Each child is checked against the whole list, so the cost grows with pieces times
			// listed entries.
			foreach (SpriteRenderer exitRenderer in shownPieces) {
				// Pieces are matched by name, so names must be unique among the children.
				if (renderer.name == exitRenderer.name){ // 存在
					isExit = true;
					// Only pieces being shown get the new texture; hidden pieces keep whatever
					// they had.
					MapProxy.Instance.setMainTexture(renderer.material, mainTexturePath);
					break;
				}
			}
			// Pieces not listed for this level are hidden.
			renderer.gameObject.SetActive (isExit); // 设置城墙显示不显示
		}
	}
	/// <summary>
	/// A later ShowLevel can bring these pieces back because rendererList also holds inactive
	/// children.
	/// </summary>
	public void HideLevel(){
		foreach (SpriteRenderer renderer in rendererList) {
			renderer.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Texture bands: 1-6, 7-18, 19-30, 31-40; the 7-18 band loads the asset named 6-18.
	/// </summary>
	private string GetPathByLevel(int level){
		string toRet = string.Empty;
		// The bands do not overlap, so at most one branch sets the path; for example, 18 gives the
		// 6-18 asset and 19 gives 19-30.
		if(level >=1 && level <=6){
			toRet = "Map/map_city/1-6";
		}
		if (level >= 7 && level <= 18){
			toRet = "Map/map_city/6-18";
		}
		if (level >= 19 && level <= 30){
			toRet = "Map/map_city/19-30";
		}
		if (level >= 31 && level <= 40){
			toRet = "Map/map_city/31-40";
		}
		return toRet;
	}
}
