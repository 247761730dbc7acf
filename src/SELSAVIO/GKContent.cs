using UnityEngine;

namespace SELSAVIO
{
	/// <summary>
	/// A screen shown inside a window. [ContentID] names it for GKFrameManager, and [Register]
	/// with [RequireComponent(typeof(__RegisterMediator))] gives it its mediator.
	/// </summary>
	public class GKContent : MonoBehaviour
	{
		public string title;

		public GKWindow window { get; set; }

		/// <summary>
		/// Unless the content comes back into view (isBack), its mediators' OnCreate gets the data.
		/// </summary>
		public virtual void Show(object data, bool isBack = false)
		{
			gameObject.SetActive(true);
			__RegisterMediator register = GetComponent<__RegisterMediator>();
			if (!isBack && register != null)
			{
				register.Create(data);
			}
		}
	}
}
