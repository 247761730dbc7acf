using UnityEngine;

namespace SELSAVIO.Net
{
	/// <summary>
	/// Runs the network's callbacks on the main thread, once a frame.
	/// </summary>
	public class GKNetUpdater : MonoBehaviour
	{
		void Update ()
		{
			GKNet.Instance.Dispatch ();
		}
	}
}
