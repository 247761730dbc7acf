/*
 * Checks once whether the screen is wider than 1.9:1 and caches the result in _isIphoneX, with -1
 * for unchecked, 1 for yes and 0 for no. On a match it lowers NOTCH_HEIGHT and derives
 * DESIGN_IPHONE_X_HEIGHT.
 */
using UnityEngine;

public class ScreenInfo
{
	public const int DESIGN_WIDHT = 1334;
	public const int DESIGN_HEIGHT = 750;
	public static int NOTCH_HEIGHT = 261;
	public static int DESIGN_IPHONE_X_HEIGHT = 690;
	
	private static int _isIphoneX = -1;

	public static bool IsIphoneX{
		get{
			if(_isIphoneX == -1)
			{
				Debug.Log("Check Full Screen, ScreenWidth: " + Screen.width + ", ScreenHeight: " + Screen.height);
				if((Screen.width * 1.0f / Screen.height) > 1.9f)
				{
					NOTCH_HEIGHT = 180;
					// Example: a 2436 by 1125 screen gives 1334 * 1125 / (2436 - 180) = 665 after
					// integer division.
					DESIGN_IPHONE_X_HEIGHT = DESIGN_WIDHT * Screen.height / (Screen.width - NOTCH_HEIGHT);
					_isIphoneX = 1;
					Debug.Log("Check Full Screen, Result True, DesignHeight: " + DESIGN_IPHONE_X_HEIGHT);
				}
				else
				{
					_isIphoneX = 0;
					Debug.Log ("Check Full Screen, Result False");
				}
				

			}
			return _isIphoneX == 1;
		}
	}
}
