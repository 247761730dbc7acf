using SELSAVIO.MVC;

namespace SELSAVIO
{
	/// <summary>
	/// Mediator of a window's content: OnCreate gets the data the content was shown with.
	/// </summary>
	public class GKContentMediator : Mediator
	{
		public GKContentMediator(string name, object viewComponent) : base(name, viewComponent)
		{
		}

		protected virtual void OnCreate(object data)
		{
		}

		internal void Create(object data)
		{
			OnCreate(data);
		}

		/// <summary>
		/// The content keeps its title, and the head of its window shows it.
		/// </summary>
		protected void SetTitle(string title)
		{
			GKContent content = ViewComponent as GKContent;
			content.title = title;
			if (content.window != null)
			{
				content.window.head.title = title;
			}
		}
	}
}
