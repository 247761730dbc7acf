using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The marches on the map by their id, each a copy of marchLinePrefab under this object, and the
/// one the camera follows (currentMarchLine, none when null).
/// </summary>
public class MarchLineContainer : MonoBehaviour {

	public MarchLine marchLinePrefab;

	public Dictionary<long, MarchLine> marchLineDic = new Dictionary<long, MarchLine> ();

	public MarchLine currentMarchLine { get; set; }

	public void Refresh (MapLayout layout) {
		foreach (MarchLine line in marchLineDic.Values) {
			line.Layout (layout);
		}
	}

	/// <summary>
	/// A march not yet on the map gets a line; one already there takes its new data.
	/// </summary>
	public void UpdateMarchLine (List<GKClient.MarchLineVO> list, MapLayout layout) {
		foreach (GKClient.MarchLineVO vo in list) {
			MarchLine line;
			if (!marchLineDic.TryGetValue (vo.obj_id, out line)) {
				line = Instantiate (marchLinePrefab);
				line.transform.parent = transform;
				marchLineDic [vo.obj_id] = line;
			}
			line.vo = vo;
			line.Layout (layout);
		}
	}

	public void RemoveMarch (long id) {
		MarchLine line;
		if (marchLineDic.TryGetValue (id, out line)) {
			if (currentMarchLine == line) {
				currentMarchLine = null;
			}
			marchLineDic.Remove (id);
			Destroy (line.gameObject);
		}
	}
}
