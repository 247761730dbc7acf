using UnityEngine;

/// <summary>
/// The base of a GKListView row: it is shown and placed by the list, and holds its data.
/// </summary>
public class ViewListItem : MonoBehaviour, IListItem
{
	protected object data;
	private bool isChecked;

	public ListContent listContent { get; set; }

	public virtual object Data {
		get { return data; }
		set { data = value; }
	}

	public bool Visible {
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	public int ItemIndex { get; set; }

	/// <summary>
	/// The size of the row's own widget, else of the list's cell.
	/// </summary>
	public float Width {
		get {
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.width : ListView.cellWidth;
		}
	}

	public float Height {
		get {
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.height : ListView.cellHeight;
		}
	}

	public Vector3 Position {
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	public GKListView ListView { get; set; }

	/// <summary>
	/// The reuse key of the row; each kind of row names its own.
	/// </summary>
	public virtual string Type {
		get { return GetType().Name; }
	}

	/// <summary>
	/// Called once on a new copy, before its first data; rows that look up their parts
	/// override it.
	/// </summary>
	public virtual void initUI()
	{
		transform.localPosition = Vector3.zero;
	}

	public bool IsEditMode { get; private set; }

	public bool IsChecked()
	{
		return isChecked;
	}

	public virtual void EnterEditMod(bool needAnimation = true)
	{
		IsEditMode = true;
	}

	public virtual void QuitEditMod(bool needAnimation = true)
	{
		IsEditMode = false;
		isChecked = false;
	}

	public virtual void OnCheck(bool isChecked)
	{
		this.isChecked = isChecked;
	}
}
