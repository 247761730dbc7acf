/*
 * Settings for the reward popup: items to show, animation and effect flags, an optional header and
 * a callback run on close. All fields except callBack are fixed at construction.
 */
using System;
using System.Collections.Generic;
using GKClient;
using SELSAVIO.I18N;

namespace GKView {
public class ObtainViewVO : GKViewVO {
	public readonly string title;
	public readonly string btnLabel;
	public readonly bool displayButton;
	
	public readonly bool playAnim;
	public readonly bool hasEffect;
	public Action callBack;
	public readonly List<ItemVO> items;

	public readonly ObtainHeadViewVO headVO;

	public ObtainViewVO(List<ItemVO> items,bool playAnim=true, 
		bool displayButton = true, 
		bool hasEffect = true, 
		ObtainHeadViewVO headVO = null,
		Action callBack = null,
		string title = "" ,
		string btnLabel = "")
	{
		this.items = items;
		this.title = title;
		this.btnLabel = btnLabel;
		this.displayButton = displayButton;
		this.hasEffect = hasEffect;
		this.playAnim = playAnim;
		this.headVO = headVO;
		this.callBack = callBack;

		//如果值也置空则设为默认
		if(string.IsNullOrEmpty(this.title)) 
		{
			// A null or empty title falls back to the localized default, and the same rule holds
			// for the button label.
			this.title = I18n.T("common.congratulation");
		}
		
		if(string.IsNullOrEmpty(this.btnLabel))
		{
			this.btnLabel = I18n.T("common.confirm");
		}
	}
}

/// <summary>
/// Optional header for the reward popup: one item and its two description lines.
/// </summary>
public class ObtainHeadViewVO {
	public readonly ItemVO item;
	public readonly string itemDesc;
	public readonly string exchangeDesc;

	public ObtainHeadViewVO(ItemVO item,string itemDesc,string exchangeDesc)
	{
		this.item = item;
		this.itemDesc = itemDesc;
		this.exchangeDesc = exchangeDesc;
	}

}
}
