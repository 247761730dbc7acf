/*
 * One entry in an action menu, with its callback and an optional hook that receives the icon
 * sprite.
 */
using System;

namespace GKView {
public class MenuItemVO : object {
	public string title;
	public string spriteName;
	public Action action;
	public Action<UISprite> processIco;
	public bool enable;
	public string desc;
	public string color;

	/// <summary>
	/// color is a hex colour string that defaults to "47FDFFFF".
	/// </summary>
	public MenuItemVO(string title, string desc, string spriteName, Action action, bool enable = true, Action<UISprite> processIco = null, string color = "47FDFFFF") {
		this.title = title;
		this.desc = desc;
		this.spriteName = spriteName;
		this.action = action;
		this.enable = enable;
		this.processIco = processIco;
		this.color = color;
	}
}
}
