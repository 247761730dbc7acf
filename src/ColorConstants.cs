/*
 * Holds shared UI colours in two forms: UnityEngine Color values whose components run from 0 to 1,
 * and hex strings for text.
 */
using UnityEngine;

public class ColorConstants {

	public static readonly Color COST_GREEN_COLOR_TINT = new Color(0.42745098f, 0.90588236f, 0.3764706f, 1f);
	public static readonly Color COST_GREEN_COLOR_OUTLINE = new Color(0.28627452f, 0.25882354f, 0.09019608f, 1f);
	/// <summary>
	/// Hex strings are six digits with no leading '#' and no alpha. HEX_GREEN matches the digits
	/// inside FONT_GREEN, and HEX_BLACK matches those inside FONT_BLACK.
	/// </summary>
	public const string HEX_BLACK = "242217";
	public const string HEX_GREEN = "9FDCB9";

	/// <summary>
	/// The three-argument Color constructor sets alpha to 1, so these colours are as opaque as the
	/// four-argument ones.
	/// </summary>
	public static readonly Color COST_RED_COLOR_TINT = new Color(1f, 0.40784314f, 0.08235294f);
    public static readonly Color COST_RED_COLOR_OUTLINE = new Color(0.023529412f, 0.105882354f, 0.07058824f, 1f);

	public static readonly Color COST_WHITE_COLOR_TINT = new Color(0.92156863f, 0.9137255f, 0.8980392f, 1f);
	public static readonly Color COST_WHITE_COLOR_OUTLINE = new Color(0f, 0f ,0f);

	public static readonly Color BLUE_COLOR_TIME = new Color(0.0f, 0.31764706f, 0.61568627f);
	public static readonly Color BLUE_COLOR_TIME_OUTLINE = new Color(0.023529412f, 0.105882354f, 0.07058824f);

	/// <summary>
	/// Bracketed values are complete tags. Bare ones such as FONT_GREEN_LIGHT, FONT_GRAY or
	/// FONT_YELLOW_LIGHT hold only the six hex digits, so the caller must add the brackets where a
	/// tag is needed.
	/// </summary>
	public const string FONT_BLACK = "[242217]";
	public const string FONT_RED_DARK = "[9D1E0C]";
	public const string FONT_RED = "[9D1E00]";
	public const string FONT_GREEN_DARK = "[2A5E2F]";
	public const string FONT_BLUE_TIME = "[00519D]";
	public const string FONT_GREEN_LIGHT = "66FF71";
	public const string FONT_ORANGE_DERK = "ff6815";
    public const string FONT_GRAY = "999999";
    public const string FONT_LIGHT_GRAY = "[8FAFC1]";
	public const string FONT_WHITE_GRAY = "[EBE9E5]";
	public const string FONT_YELLOW_LIGHT = "FFF843";
	public const string FONT_GREEN = "[9FDCB9]";
	public const string FONT_GREEN_HIGH = "[66FF71]";
	public const string FONT_RED_HIGH = "[E12E14]";
		

	public const string FONT_GREEN_GRAY = "[446044]";
	public const string FONT_RED_GRAY = "[604444]";

	public static readonly Color DARK_RED_COLOR = new Color(0.6039216f, 0.1882353f, 0.19607843f);
	public static readonly Color BROWN_COLOR = new Color(0.34117648f, 0.16862746f, 0f);
}
