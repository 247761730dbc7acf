using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO.MVC;

namespace SELSAVIO
{
	/// <summary>
	/// When its object wakes, registers a new M(view) for each script on the object marked
	/// [Register(typeof(M))]; when the object is destroyed, removes those mediators.
	/// </summary>
	public class __RegisterMediator : MonoBehaviour
	{
		private List<Mediator> mediators;

		void Awake()
		{
			mediators = new List<Mediator>();
			foreach (MonoBehaviour view in GetComponents<MonoBehaviour>())
			{
				foreach (RegisterAttribute register in view.GetType().GetCustomAttributes(typeof(RegisterAttribute), true))
				{
					Mediator mediator = (Mediator)Activator.CreateInstance(register.MediatorType, new object[] { view });
					mediators.Add(mediator);
					Facade.Instance.RegisterMediator(mediator);
				}
			}
		}

		void OnDestroy()
		{
			foreach (Mediator mediator in mediators)
			{
				Facade.Instance.RemoveMediator(mediator);
			}
		}

		internal void Create(object data)
		{
			foreach (Mediator mediator in mediators)
			{
				GKContentMediator content = mediator as GKContentMediator;
				if (content != null)
				{
					content.Create(data);
				}
			}
		}
	}
}
