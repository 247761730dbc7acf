/*
 * Menu data for a map target, holding the entries plus three title slots.
 */
using System.Collections.Generic;
using GKClient;

namespace GKView {
public class MenuListItemVO : GKViewVO {
	public List<MenuItemVO> menuList;
	public List<string> titles = new List<string>(){string.Empty,string.Empty,string.Empty};
	public object obj;
	public int x;
	public int y;
	public MarchLineVO marchLine;


	public MenuListItemVO() : base() {
		menuList = new List<MenuItemVO>();
	}

	public  void Add( MenuItemVO itemVO ) {
		menuList.Add(itemVO);
	}
	public void Clear() {
		menuList.Clear();
		// The three title slots are blanked rather than removed, so the list keeps its length.
		for( int i = 0 , iMax = titles.Count ; i < iMax ; i++ ) {
			titles[i] = string.Empty ;
		}
	}
}
}
