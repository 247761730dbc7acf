using UnityEngine;

/// <summary>
/// The HUD over the city and the map. Here only what the main scene's start calls: the right
/// column (the packs on sale) and the left one (the alliance's wars), and the worker bar.
/// </summary>
public class Chrome : MonoBehaviour
{
	public RightLayout rightLayout;
	public LeftLayout leftLayout;
	public UITable workerBarTable;

	/// <summary>
	/// Lays out the worker bars again after the workers changed.
	/// </summary>
	public void UpdateWorkerBarTable ()
	{
		workerBarTable.Reposition ();
	}
}
