using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Static helpers shared by the screens, proxies and map code.
/// </summary>
public static class Utils
{
	public const string WINDOW_PAPER = "window_paper";
	public const string H_NAVIGATION_PAPER = "window_paper_hnavigation";

	static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Item quality 1 to 6: white, green, blue, purple, orange, red. Anything else is white.
	/// </summary>
	static readonly Color[] QUALITY_COLORS = {
		new Color(0.92f, 0.91f, 0.9f), new Color(0.4f, 0.86f, 0.36f), new Color(0.24f, 0.6f, 0.96f),
		new Color(0.72f, 0.36f, 0.93f), new Color(1f, 0.6f, 0.1f), new Color(0.93f, 0.2f, 0.16f)
	};

	#region buttons and labels
	public static void enabledButton(UIButton btn)
	{
		btn.isEnabled = true;
	}

	public static void disabledButton(UIButton btn)
	{
		btn.isEnabled = false;
	}

	public static Color getQualityColor(int quality)
	{
		if (quality < 1 || quality > QUALITY_COLORS.Length) {
			return QUALITY_COLORS[0];
		}
		return QUALITY_COLORS[quality - 1];
	}

	/// <summary>
	/// Puts next right after first on the same line (both labels are left-pivoted).
	/// </summary>
	public static void ConnectLabel(UILabel first, UILabel next)
	{
		Vector3 pos = next.transform.localPosition;
		pos.x = first.transform.localPosition.x + first.width;
		next.transform.localPosition = pos;
	}

	/// <summary>
	/// Centres an icon and the label after it inside a container of the given width.
	/// </summary>
	public static void ConnectLabelAndIco(int containerWidth, UIWidget ico, UILabel lbl)
	{
		float total = ico.width + 5 + lbl.width;
		float left = -Mathf.Min(total, containerWidth) / 2f;
		Vector3 pos = ico.transform.localPosition;
		pos.x = left + ico.width / 2f;
		ico.transform.localPosition = pos;
		pos = lbl.transform.localPosition;
		pos.x = left + ico.width + 5;
		lbl.transform.localPosition = pos;
	}

	/// <summary>
	/// A positive buff shows as a green "+N%" after prefix; no buff leaves only prefix.
	/// </summary>
	public static void FormatBuffText(int buff, UILabel lbl, string prefix)
	{
		lbl.text = buff > 0 ? prefix + "[66FF71]+" + buff + "%[-]" : prefix;
	}

	public static string AddBrackets(this string tag, string name)
	{
		return string.IsNullOrEmpty(tag) ? name : "(" + tag + ")" + name;
	}

	public static string getDoubleQuotationMarks(string text)
	{
		return "\"" + text + "\"";
	}

	/// <summary>
	/// The badge text for a count above 99.
	/// </summary>
	public static string OverString()
	{
		return "99+";
	}

	public static string getPropertyName(int property)
	{
		return getPropertyName((PropertyConstants)property);
	}

	/// <summary>
	/// The localised name of a property, key "effect." plus its name in lower case.
	/// </summary>
	public static string getPropertyName(PropertyConstants property)
	{
		return SELSAVIO.I18N.I18n.T("effect." + property.ToString().ToLower());
	}

	public static string getResourceTypeName(int type)
	{
		return SELSAVIO.I18N.I18n.T("common." + ((ResourceConstants)type).ToString().ToLower());
	}

	/// <summary>
	/// The symbol of an ISO 4217 currency code ("USD" gives "$"); an unknown code is returned as
	/// it is.
	/// </summary>
	public static string getCurrency(string isoCode)
	{
		foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures)) {
			RegionInfo region = new RegionInfo(culture.Name);
			if (region.ISOCurrencySymbol == isoCode) {
				return region.CurrencySymbol;
			}
		}
		return isoCode;
	}

	/// <summary>
	/// A window holding a horizontal tab navigation gets the paper drawn for it.
	/// </summary>
	public static void setHNavigationWindowPaper(GKWindow window)
	{
		window.bg.spriteName = H_NAVIGATION_PAPER;
	}

	/// <summary>
	/// Gives the window its plain paper back.
	/// </summary>
	public static void resumeHNavigationWindowPaper(GKWindow window)
	{
		window.bg.spriteName = WINDOW_PAPER;
	}

	/// <summary>
	/// Opens the store on the page of that kind (tab is the page's tab, 0 the first).
	/// </summary>
	public static void ShowPaymentView(IAPViewTypeConstants type, int tab = 0)
	{
		GKFrameManager.Instance.Show("payment_dialog", "payment_content", new Dictionary<string, object> {
			{ "type", type }, { "tab", tab }
		});
	}
	#endregion

	#region reward flights
	/// <summary>
	/// An item won at start: its picture with "+count" rises and fades where it is.
	/// </summary>
	public static void collectionItems(Vector3 start, Texture texture, int count)
	{
		UITexture ico = NewFlyWidget<UITexture>("collectionItem", start, count);
		ico.mainTexture = texture;
		Go.to(ico.transform, 0.5f, new GoTweenConfig().localPosition(new Vector3(0f, 50f, 0f), true).onComplete(t => {
			Go.to(ico, 0.5f, new GoTweenConfig().floatProp("alpha", 0f).onComplete(t2 => UnityEngine.Object.Destroy(ico.gameObject)));
		}));
	}

	/// <summary>
	/// A resource won at start: its sprite with "+count" flies to its counter at end.
	/// </summary>
	public static void collectionItems(Vector3 start, Vector3 end, string spriteName, int count)
	{
		UISprite ico = NewFlyWidget<UISprite>("collectionItem", start, count);
		ico.spriteName = spriteName;
		Fly(ico.gameObject, end);
	}

	/// <summary>
	/// A heart flies from the button that won affection to the affection meter.
	/// </summary>
	public static void collectionLove(Vector3 from, Vector3 to, string spriteName)
	{
		UISprite heart = NewFlyWidget<UISprite>("collectionLove", from, 0);
		heart.spriteName = spriteName;
		Fly(heart.gameObject, to);
	}

	static T NewFlyWidget<T>(string name, Vector3 start, int count) where T : UIWidget
	{
		GameObject go = new GameObject(name);
		if (UIRoot.list.Count > 0) {
			go.transform.parent = UIRoot.list[0].transform;
		}
		go.transform.position = start;
		if (count > 0) {
			UILabel lbl = new GameObject("count").AddComponent<UILabel>();
			lbl.transform.parent = go.transform;
			lbl.transform.localPosition = Vector3.zero;
			lbl.text = "+" + count;
		}
		return go.AddComponent<T>();
	}

	static void Fly(GameObject go, Vector3 end)
	{
		Go.to(go.transform, 0.5f, new GoTweenConfig().position(end, false).setEaseType(GoEaseType.CircOut).onComplete(t => UnityEngine.Object.Destroy(go)));
	}
	#endregion

	#region numbers and text
	/// <summary>
	/// Wraps an index into 0..size-1: the map is a torus of size cells, so -1 gives size-1.
	/// </summary>
	public static int NormalizeIndex(int index, int size)
	{
		return (index % size + size) % size;
	}

	/// <summary>
	/// Wraps a corner or side index of a polygon with count corners.
	/// </summary>
	public static int NormalizeRotationIndex(int index, int count)
	{
		return NormalizeIndex(index, count);
	}

	/// <summary>
	/// The gold worth of an amount: "Time" is seconds at the game config's time rate, any
	/// resource at its resource rate.
	/// </summary>
	public static float res2Gold(string type, long amount)
	{
		return amount * (type == "Time" ? GameConfigGDS.time_to_gold : GameConfigGDS.resource_to_gold);
	}

	/// <summary>
	/// A gold price after the game config's gold discount (percent off).
	/// </summary>
	public static float getDiscountGold(float gold)
	{
		return gold * (100f - GameConfigGDS.gold_discount) / 100f;
	}

	/// <summary>
	/// Puts an npc figure under parent, mirrored when flip is set.
	/// </summary>
	public static void setNpc(GameObject npc, Transform parent, bool flip)
	{
		npc.transform.parent = parent;
		Vector3 scale = npc.transform.localScale;
		scale.x = flip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
		npc.transform.localScale = scale;
	}

	/// <summary>
	/// The alliance button: a player in an alliance opens its window, any other the window to join
	/// one.
	/// </summary>
	public static void PressAllianceButton(bool fromChrome = false)
	{
		if (PlayerProxy.Instance.playerVO.allianceID > 0)
		{
			GKFrameManager.Instance.Show("alliance_dialog", "alliance_content", fromChrome);
		}
		else
		{
			GKFrameManager.Instance.Show("joinallianceview_dialog", "joinallianceview_content", fromChrome);
		}
	}

	/// <summary>
	/// The items that hire the paid second builder.
	/// </summary>
	public static void ShowSecondBuildingJob()
	{
		QuickWindow.instance.Show("getanduse_item_content", ItemProxy.Instance.getSecondBuildingJobItemData());
	}

	public static int floorToInt(float value)
	{
		return Mathf.FloorToInt(value);
	}

	public static bool IsInt(string text)
	{
		int value;
		return int.TryParse(text, out value);
	}

	/// <summary>
	/// Whether cell (x, y) lies within r cells of (centerX, centerY) on the hex map.
	/// </summary>
	public static bool IsInViewPoint(int centerX, int centerY, int x, int y, int r)
	{
		return new MapCoord(centerX, centerY).Distance(new MapCoord(x, y)) <= r;
	}

	/// <summary>
	/// Turns a config list written with braces, such as "[{2,25},{3,50}]" or "{1,2},{3,4}",
	/// into the JSON text of an int[][] ("[[2,25],[3,50]]").
	/// </summary>
	public static string ParseCSVArray(string csv)
	{
		string json = csv.Replace("{", "[").Replace("}", "]").Replace(" ", string.Empty);
		if (!json.StartsWith("[[")) {
			json = "[" + json + "]";
		}
		return json;
	}

	/// <summary>
	/// Length of a name as the server counts it: an ASCII character counts 1, any other 2.
	/// </summary>
	public static int GetLength(string text)
	{
		int length = 0;
		foreach (char c in text) {
			length += c < 128 ? 1 : 2;
		}
		return length;
	}

	/// <summary>
	/// Drops emoji: characters outside the basic plane (surrogate pairs), the symbol blocks
	/// U+2600-U+27BF and the variation selector U+FE0F.
	/// </summary>
	public static string FilterEmoji(string text)
	{
		return Regex.Replace(text, @"[\uD800-\uDFFF\u2600-\u27BF\uFE0F]", string.Empty);
	}

	/// <summary>
	/// Takes "tag" and its value, which runs to the next '&amp;' or the end, out of content and
	/// returns the value: "hi&amp;lang=fr" with "&amp;lang=" gives "fr" and leaves "hi".
	/// Without the tag the result is empty and content stays.
	/// </summary>
	public static string GetTagFromContent(string tag, ref string content)
	{
		int start = content.IndexOf(tag);
		if (start < 0) {
			return string.Empty;
		}
		int valueStart = start + tag.Length;
		int end = content.IndexOf('&', valueStart);
		if (end < 0) {
			end = content.Length;
		}
		string value = content.Substring(valueStart, end - valueStart);
		content = content.Remove(start, end - start);
		return value;
	}

	/// <summary>
	/// The first http or https address in text, or empty.
	/// </summary>
	public static string GetUrlFromText(string text)
	{
		Match match = Regex.Match(text, @"https?://\S+");
		return match.Success ? match.Value : string.Empty;
	}

	/// <summary>
	/// A chat line the receivers localise: the marker, then the key and its arguments joined by
	/// '@' (ChatVO reads it back).
	/// </summary>
	public static string CreatePushChat(params string[] keyAndArgs)
	{
		return "{#&i18&#}" + string.Join("@", keyAndArgs);
	}

	public static string Md5Sum(string text)
	{
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash) {
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}

	public static string String2MD5Hash(string text)
	{
		return Md5Sum(text);
	}

	/// <summary>
	/// A JSON object kept in PlayerPrefs as a dictionary; an empty string gives an empty one.
	/// </summary>
	public static Dictionary<string, object> getPrefsArgs(string prefs)
	{
		if (string.IsNullOrEmpty(prefs)) {
			return new Dictionary<string, object>();
		}
		return JsonUtil.ToObject<Dictionary<string, object>>(prefs);
	}
	#endregion

	#region time
	public static int UnixTimeStamp()
	{
		return (int)(DateTime.UtcNow - EPOCH).TotalSeconds;
	}

	/// <summary>
	/// Whether two Unix times fall on different local calendar days.
	/// </summary>
	public static bool IsNewDay(long current, long last)
	{
		return EPOCH.AddSeconds(current).ToLocalTime().Date != EPOCH.AddSeconds(last).ToLocalTime().Date;
	}

	public static string formatterTimestamp(long timestamp, string format)
	{
		return EPOCH.AddSeconds(timestamp).ToLocalTime().ToString(format);
	}

	public static string formatterTimestampToLocal(long timestamp)
	{
		return formatterTimestamp(timestamp, "yyyy-MM-dd HH:mm:ss");
	}

	public static string formatterTimestampUTC(long timestamp)
	{
		return EPOCH.AddSeconds(timestamp).ToString("yyyy-MM-dd HH:mm:ss") + " UTC";
	}
	#endregion

	#region screen
	/// <summary>
	/// The scale of the UI root the chrome hangs under (world units per UI pixel).
	/// </summary>
	public static float getChromeUIRootScale()
	{
		return UIRoot.list.Count > 0 ? UIRoot.list[0].transform.localScale.x : 1f;
	}

	/// <summary>
	/// A world point seen by camera3D, as a world point of the UI camera at depth 0.
	/// </summary>
	public static Vector3 convert3D2NGUIPosition(Vector3 position, Camera camera3D)
	{
		Vector3 screen = camera3D.WorldToScreenPoint(position);
		Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(screen);
		pos.z = 0;
		return pos;
	}

	public static void setMotionBlur(bool isBlur)
	{
		GKScreen.Instance.SetMotionBlur(isBlur);
	}
	#endregion
}
