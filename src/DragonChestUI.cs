using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SELSAVIO;
using SELSAVIO.MVC;


/// <summary>
/// Shows the dragon chest only when a dragon gift is available, and opens the gift purchase when it
/// is clicked. The mediator re-shows the chest with the proxy's current gift on
/// "update_dragon_gift". Clicks pass through the slot's hit effect before the handler runs.
/// </summary>
public class DragonChestMediator : Mediator {
	public new const string NAME = "DragonChestMediator";

	// mediator name = context
	public DragonChestMediator(object viewComponent) : base(NAME, viewComponent) {}

	public override void OnRegister() {
		base.OnRegister();
		View.ClickHandler += ClickHandler;
	}

	public override void OnRemove() {
		View.ClickHandler -= ClickHandler;
		base.OnRemove();
	}

	public override IDictionary<string, System.Action<INotification>> ListNotificationInterests() {
		Dictionary<string, System.Action<INotification>> _dictionary = new Dictionary<string, System.Action<INotification>>();
		_dictionary.Add("update_dragon_gift", UpdateDragonGift);
		return _dictionary;
	}

	void UpdateDragonGift(INotification noti) {
		View.Show (DragonProxy.Instance.DragonGift);
	}

	void ClickHandler(DragonGiftVO gift)
	{
		PaymentProxy.Instance.OpenDragonGift ();
	}

	public DragonChest View {
		get {
			return (ViewComponent as DragonChest);
		}
	}
}


[RequireComponent (typeof(__RegisterMediator))]
[RegisterAttribute(typeof(DragonChestMediator))]
public class DragonChest : BaseBuilding {
	public System.Action<DragonGiftVO> ClickHandler;
	public MeshRenderer mesh;
	public Slot slot;

	DragonGiftVO dragonGift;

	protected override void Awake ()
	{
		mesh.material.mainTexture = Resources.Load ("Textures/Dragon/chest_close") as Texture2D;
	}


	public override void UpdateColor(Color color){
		base.UpdateColor(color);
	}


	public void Show(DragonGiftVO dragonGift)
	{
		this.dragonGift = dragonGift;

		DragonVO dragon = DragonProxy.Instance.Dragon;
		// A dragon that has hatched or is preparing also needs IsPaymentCall; with no dragon or an
		// earlier state, a gift with HasGift is enough.
		if (dragon != null && (dragon.IsDragon || dragon.IsPrePare))
		{
			this.gameObject.SetActive(this.dragonGift != null && this.dragonGift.HasGift && dragon.IsPaymentCall);
		}
		else
		{
			this.gameObject.SetActive(this.dragonGift != null && this.dragonGift.HasGift);
		}
	}

	public void onClick(){

		// The handler gets the gift stored by the last Show, which may be null if Show was never
		// called.
		slot.AddHitEffect(this.gameObject, false, ()=>{
					if (ClickHandler != null) {
						ClickHandler (dragonGift);
					}
				});
	}
}
