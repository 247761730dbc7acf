/*
 * Describes one helper slot, deriving its text keys and icon path from the type's HelperConstants
 * name.
 */
using System;
using SELSAVIO.I18N;

namespace GKView {
public class HelperVO : GKViewVO {
	public int busyCount;
	public int totalCount;
	public int type;
	public bool isLock;
	string _name = null ;

	public HelperVO() {
	}

	string name {
		get {
			if( string.IsNullOrEmpty(_name)) {
				// The lowercased enum name is cached on first use. A type with no enum member
				// gives its number as text.
				_name = ((HelperConstants)type).ToString().ToLower();
			}
			return _name;
		}
	}

	public string desc {
		get {
			string helperDesc = I18n.T("helper.desc." + name);
			// Unlocked helpers get a count line, for example busy 2 of 3 gives "\n2/3".
			string countDesc = isLock ? string.Empty : string.Format("\n{0}/{1}",busyCount,totalCount);
			return helperDesc + countDesc;
		}
	}

	public string detail {
		get {
			return I18n.T("helper.detail." + name);
		}
	}

	public string icoPath {
		get {
			return string.Format("Textures/helper/helper_{0}",name);
		}
	}

	public bool isLimit {
		get {
			// A locked helper is never reported as at its limit.
			if(isLock) {
				return false;
			}
			return busyCount >= totalCount ? true : false;
		}
	}
}
}
