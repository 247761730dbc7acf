using System;

namespace SELSAVIO.MVC
{
	/// <summary>
	/// Names the mediator that __RegisterMediator builds for a view: new M(view) on wake.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute(Type mediatorType)
		{
			MediatorType = mediatorType;
		}

		public Type MediatorType { get; private set; }
	}
}
