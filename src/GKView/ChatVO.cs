/*
 * Holds one chat message for display and derives its shown text, sender title and translation
 * state. The full constructor cleans the raw message into escape_msg in a fixed order: it strips
 * the VIP marker, filters sensitive words and reads the language tag. It then decodes alliance
 * i18n messages, kingdom broadcasts and the cross-server origin. Last, it replaces the text of
 * system messages (player_id -1) with the result of getDynamic. The raw msg is kept unchanged,
 * because getTitle and getDynamic parse it rather than escape_msg. chatMSG returns the translation
 * when one is shown, and otherwise the cleaned text.
 */
using System;
using System.Collections.Generic;
using SELSAVIO.I18N;

namespace GKView {
	//--------------------------------------------
	public class ChatVO : GKViewVO, ITranslator {
		public int player_id = 0;
		public string player_name = null;
		public string msg = null;
		public int avatar = 0;
		public string alliance_name = null;
		public int vip_level = 0;
		public int time = 0;
		public int chatType = 0;
		private string escape_msg = null;
		public string chatTitle = null;
		public string dynamicMsg = null;
		public bool isCustom = false;
		public bool isBroadcast = false;
		public int from_server = 0 ;

		public ChatVO() {
			// msg and the name fields are set to empty before getTitle runs, so its Contains call
			// does not see null. player_id is 0 here, so the message is not a system one and
			// getDynamic returns empty.
			escape_msg = msg = string.Empty;
			alliance_name = string.Empty;
			player_name = string.Empty;
			chatTitle = getTitle ();
			dynamicMsg = getDynamic ();
		}

		public ChatVO(int _playerid, string _playerName, string _msg, int _avatar, int _vipLevel, int _time, int _Type, string _allianceName = "", bool hardArabic = false) {
			player_id = _playerid;
			player_name = _playerName;
			msg = _msg;
			avatar = _avatar;
			vip_level = _vipLevel;
			time = _time;
			chatType = _Type;
			alliance_name = _allianceName;
			// _msg must not be null. Only the copy in escape_msg loses the "{#&vip&#}" marker; msg
			// keeps it so getTitle can still detect it.
			escape_msg = WordFilterSystem.Ins.replaceSensitive(msg.Replace("{#&vip&#}",string.Empty),0) ;
			if ( !hardArabic ) {
				// escape_msg is passed by ref, so the call may rewrite it while it reads the
				// "&lang=" tag.
				from_lang = Utils.GetTagFromContent("&lang=", ref escape_msg) ;
			}else{
				// With hardArabic the source language is forced to Arabic whatever tag the text
				// carries.
				from_lang = SELSAVIO.I18N.LanguageConstants.ar.ToString() ;
			}

			// After the marker is removed, the body has the form key@arg1@arg2…, for example
			// "system.chat.place.alliance.rss@5@120@340" gives site type 5 at x 120, y 340. When
			// the key is unknown or the arguments fail their checks, escape_msg stays the raw key
			// string. isCustom also turns off translation.
			if (chatType == (int)CHAT_TYPE.ALLIANCE && escape_msg.Contains ("{#&i18&#}")) {
				isCustom = true;
				escape_msg = escape_msg.Replace("{#&i18&#}", string.Empty) ;
				string[] arr = escape_msg.Split('@');
				string key = arr [0] ;
				int typeId ;
				switch ( key ) {
				case "system.chat.request.alliance.item" :
					if (arr.Length > 1 && int.TryParse(arr[1], out typeId)) {
						escape_msg = I18n.T(key, new Dictionary<string, object>() {
							{ "itemname", ItemProxy.Instance.getItemName(typeId) }
						});
					}
					break ;

				case "system.chat.place.alliance.rss" :
					// Four parts are needed here because the x and y coordinates sit at indexes 2
					// and 3.
					if (arr.Length > 3 && int.TryParse(arr[1], out typeId)) {
						escape_msg = I18n.T(key, new Dictionary<string, object>() {
							{ "typename" ,AllianceTerritoryProxy.Instance.GetResourceSiteName(typeId) },
							{ "x", arr[2] },
							{ "y", arr[3] }
						});
					}
					break;
				case "system.chat.alliance.buildingdefense":
					if (arr.Length > 1 && int.TryParse(arr[1], out typeId)) {
						escape_msg = I18n.T(key, new Dictionary<string, object>() {
							{ "typename", ParseAllianceBuilding(typeId) }
						});
					}
					break;
				}
			}
			if (chatType == (int)CHAT_TYPE.KINGDOM && escape_msg.Contains ("{#&bc&#}") ) {
				isBroadcast = true;
				escape_msg = escape_msg.Replace ("{#&bc&#}", string.Empty);
			}
			if(chatType == (int)CHAT_TYPE.CROSS) {
				// TryParse leaves from_server at 0 when the tag is missing or is not a number.
				int.TryParse(Utils.GetTagFromContent("&svr=", ref escape_msg), out from_server);
			}

			if(isSystem) {
				// For system messages, all earlier edits to escape_msg are thrown away and
				// replaced by text decoded from the raw msg.
				escape_msg = getDynamic ();
			}

			// The title is built last, once every sender field is set.
			chatTitle = getTitle ();
		}

		public bool isSelf {
			get {
				return player_id == PlayerProxy.Instance.playerId;
			}
		}

		public string playerIco {
			get {
				if(isSystem) {
					// System messages always use icon index 0, whatever avatar holds.
					return PlayerProxy.Instance.getIcoPath(0);
				}
				return PlayerProxy.Instance.getIcoPath(avatar);
			}
		}

		public string chatMSG {
			get {
				// The translation is returned only when it is both switched on and non-empty, so a
				// pending or failed translation falls back to the cleaned text.
				if(isShowTranslation && hasTranslation) {
					return translation_msg;
				}
				return escape_msg;
			}
		}

		private string getTitle() {
			string str = string.Empty;
			if(!isSystem) {
				// Example: vip_level 5, alliance "ABC", player "Bob", marker present, non-Arabic
				// build: "[FFF843]VIP5[-] (ABC)Bob". The Arabic build adds a space after the
				// alliance tag.
				string vip = string.Format("[FFF843]VIP{0}[-] ", vip_level);
				string alliance = string.Format("({0})",alliance_name);
				if(msg.Contains("{#&vip&#}")) {
					str+=vip ;
				}
				if(!string.IsNullOrEmpty(alliance_name)) {
					if(SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION) {
						str = str + alliance + " ";
					}else{
						str += alliance ;
					}
				}
				str += player_name;
			}else{
				str = I18n.T("common.system");
			}
			return str;
		}

		private string getDynamic() {
			string result = string.Empty;
			if(isSystem) {
				// msg is read as "type,arg1,arg2,…". The first field must parse as an int. DEMOTE
				// and IMPEACH read four fields and the building cases read five, so shorter input
				// throws when indexed. Unknown types give an empty string.
				string[] arr = msg.Split(',');
				int type = int.Parse(arr[0]);

				switch((STRING_MSG_TYPE)type) {
					case STRING_MSG_TYPE.JOIN:
						result = string.Format(I18n.T("alliance.dynamic1"),arr[1]);
						break;
					case STRING_MSG_TYPE.LEAVE:
						result = string.Format(I18n.T("alliance.dynamic2"),arr[1]);
						break;
					case STRING_MSG_TYPE.KICK_OUT:
						result = string.Format(I18n.T("alliance.dynamic3"),arr[1]);
						break;
					case STRING_MSG_TYPE.DEMOTE:
						result = string.Format(I18n.T("alliance.dynamic4"),arr[1],arr[2],arr[3]);
						break;
					case STRING_MSG_TYPE.IMPEACH:
						result = I18n.T("alliance.dynamic5", new Dictionary<string, object>() {
								{"name", arr[1]},
								{"targetname", arr[2]},
								{"level", arr[3]}
						});
						break;
					case STRING_MSG_TYPE.APPOINT:
						result = I18n.T("system.chat.appoint", new Dictionary<string, object>() {
								{"playername", arr[1]},
								{"allianceofficer", ParseAllianceOfficer(arr[2])}
						});
						break;
					case STRING_MSG_TYPE.CANCEL:
						result = I18n.T("system.chat.depose", new Dictionary<string, object>() {
								{"playername", arr[1]},
								{"allianceofficer", ParseAllianceOfficer(arr[2])}
						});
						break;
					case STRING_MSG_TYPE.ALLIANCE_BUILDING:
						result = I18n.T("system.chat.alliance.buildingdefense",new Dictionary<string,object>() {
								{"player", arr[1]},
								{"typename", ParseAllianceBuilding(arr[2])}
						});
						break;
					case STRING_MSG_TYPE.ALLIANCE_BUILDING_MOVE:
						result = I18n.T("system.chat.alliance.buildingmove", new Dictionary<string, object>() {
								{"player", arr[1]},
								{"typename", ParseAllianceBuilding(arr[2])},
								{"x", arr[3]},
								{"y", arr[4]}
						});
						break;
					case STRING_MSG_TYPE.ALLIANCE_BUILDING_PLACE:
						result = I18n.T("system.chat.alliance.buildingplace", new Dictionary<string, object>() {
								{"player", arr[1]},
								{"typename", ParseAllianceBuilding(arr[2])},
								{"x", arr[3]},
								{"y", arr[4]}
						});
						break;
					case STRING_MSG_TYPE.ALLIANCE_BUILDING_REMOVE:
						result = I18n.T("system.chat.alliance.buildingremove", new Dictionary<string, object>() {
								{"player", arr[1]},
								{"typename", ParseAllianceBuilding(arr[2])},
								{"x", arr[3]},
								{"y", arr[4]}
						});
						break;
					default:
						result = string.Empty;
						break;
				}
			}
			return result;
		}

		public string ParseAllianceOfficer(object title) {
			int n = Convert.ToInt32(title);
			// The officer number is cast to AllianceTitle and its enum name lowercased to form the
			// key "common.alliance.<name>".
			return I18n.T("common.alliance." + ((GKClient.AllianceTitle)n).ToString().ToLower());
		} 

		public string ParseAllianceBuilding(object typeId) {
			int n = Convert.ToInt32(typeId);
			return GKClient.AllianceBuildingVO.GetBuildingNameByTypeId(n) ;
		} 

		public bool isSystem {
			get {
				// A player_id of -1 marks a system message.
				return (player_id == -1) ? true : false;
			}
		}

		public bool isUrl {
			get {
				if(chatType ==  (int)CHAT_TYPE.ALLIANCE) {
					// Only alliance chat is checked. It counts as a URL message when the found URL
					// splits on '*' into more than one part.
					string url = Utils.GetUrlFromText(escape_msg);
					if(!string.IsNullOrEmpty(url)) {
						var parts = url.Split('*');
						if(parts != null && parts.Length  > 1) {
							return true;
						}
					}
				}
				return false;
			}
		}
		public bool isCross {
			get {
				// True only for cross-server chat whose origin server differs from
				// GKGameVO.write_kid.
				if(chatType == (int)CHAT_TYPE.CROSS && from_server != GKGameVO.write_kid) {
					return true ;
				}
				return false;
			}
		}

		#region ITranslator
		public bool isShowTranslation { get; set;}
		public bool isTranslating { get; set;}
		private string _translation_msg = null;
		public string translation_msg {
			get { return _translation_msg; }
			set {
				_translation_msg = value ;
				// Storing a translation ends the translating state and switches display to it.
				isTranslating = false ;
				isShowTranslation = true ;
			}
		}
		public string source_msg {
			get { return escape_msg; }
		}
		public bool hasTranslation {
			get { return !string.IsNullOrEmpty(translation_msg) ; }
		}
		public float itemheight { get; set; } //item height
		public float itemtranslationheight { get; set; }
		public string md5Key {
			get {
				// The two numbers are joined with no separator before hashing, so player 12 at
				// time 1000 and player 1 at time 21000 both hash "121000".
				return Utils.Md5Sum( player_id.ToString() + time.ToString() ) ;
			}
		}

		/// <summary>
		/// Only the flags are cleared. The stored translation stays, so hasTranslation can still be
		/// true.
		/// </summary>
		public void ResetData() {
			isShowTranslation = false ;
			isTranslating = false ;
		}

		public string from_lang { get; set; }
		#endregion

		public bool canTranslation {
			// Translation is offered only for other players' ordinary, non-URL, non-custom
			// messages whose language differs from the current one.
			get { return !isSelf && !isSystem && !isUrl && from_lang != LanguageManager.GetCorrectLang() && !isCustom ; }
		}
		public bool canshowTips {
			get { return !isSelf && !isSystem && !isUrl ; }
		}
	}
}
