using System;

namespace SELSAVIO
{
	/// <summary>
	/// Names the content id under which GKFrameManager finds a GKContent class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ContentIDAttribute : Attribute
	{
		public ContentIDAttribute(string contentId)
		{
			ContentID = contentId;
		}

		public string ContentID { get; private set; }
	}
}
