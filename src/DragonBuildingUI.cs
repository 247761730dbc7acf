using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SELSAVIO;
using SELSAVIO.MVC;

/// <summary>
/// Runs the dragon building in the city. While the dragon is not opened, is an egg or is preparing,
/// it shows the egg mesh with a hatching countdown; otherwise it hides the egg and shows the city's
/// dragon point. The mediator re-shows the view on "update_dragon_status" and "StopTutorial" and
/// sends the view's three delegates to DragonProxy. Opening the egg calls the proxy, and in its
/// callback sends "update_dragon_gift" and starts ShowTransforming, a timed chain of Invoke calls.
/// The countdown is a repeating "updatetime" invoke, cancelled whenever the state changes and when
/// bornTime reaches 0.
/// </summary>
public class DragonBuildingMediator : Mediator {
	public new const string NAME = "DragonBuildingMediator";

	// mediator name = context
	public DragonBuildingMediator(object viewComponent) : base(NAME, viewComponent) {}

	public override void OnRegister() {
		base.OnRegister();
		View.ClickHandler += ClickHandler;
		View.OpenDragonEggHandler += OpenDragonEggHandler;
		View.OnStartEggHandler += OnStartEggHandler;
	}

	public override void OnRemove() {
		View.ClickHandler -= ClickHandler;
		View.OpenDragonEggHandler -= OpenDragonEggHandler;
		View.OnStartEggHandler -= OnStartEggHandler;

		base.OnRemove();
	}

	public override IDictionary<string, System.Action<INotification>> ListNotificationInterests() {
		Dictionary<string, System.Action<INotification>> _dictionary = new Dictionary<string, System.Action<INotification>>();
		_dictionary.Add("update_dragon_status", ShowDragon);
		_dictionary.Add("StopTutorial", ShowDragon);
		return _dictionary;
	}

	void ShowDragon(INotification noti) {
		View.Show(DragonProxy.Instance.Dragon);
	}

	private void OpenDragonEggHandler(DragonVO dragon) {
		DragonProxy.Instance.OpenDragonEgg(()=>{
			SendNotification(new DefaultNotication("update_dragon_gift"));
			View.ShowTransforming();
		});
	}

	void ClickHandler(DragonVO dragon) {
		DragonProxy.Instance.OpenDragonDialog();
	}

	void OnStartEggHandler (DragonVO dragon)
	{
		DragonProxy.Instance.StartEgg();
	}

	public DragonBuilding View {
		get {
			return (ViewComponent as DragonBuilding);
		}
	}
}


[RequireComponent (typeof(__RegisterMediator))]
[RegisterAttribute(typeof(DragonBuildingMediator))]
public class DragonBuilding : BaseBuilding {

	public System.Action<DragonVO> OnStartEggHandler;

	public System.Action<DragonVO> ClickHandler;

	public System.Action<DragonVO> OpenDragonEggHandler;
	public MeshRenderer mesh;
	public Slot slot;
	public GameObject countDownGroup;
	public UILabel lblCountDown;
	public GameObject hand;
	public GameObject eggGlowEffect;
	public GameObject dragonBirthEffect;

	DragonVO dragon;

	protected override void Awake ()
	{
		hand.gameObject.SetActive(false);
		mesh.material.mainTexture = Resources.Load("Textures/Dragon/dragonegg") as Texture2D;
	}


	public override void UpdateColor(Color color){
		base.UpdateColor(color);
	}


	public void Show(DragonVO dragon)
	{
		this.dragon = dragon;

		// A null dragon, or one without a building, hides the object; UpdateStatus runs only with
		// a non-null dragon.
		if (this.dragon != null && this.dragon.HaveBuilding)
		{
			this.gameObject.SetActive(true);
			UpdateStatus();
		}
		else 
		{
			this.gameObject.SetActive(false);
		}
	}

	void UpdateStatus()
	{
		if (dragon.IsNotOpen || dragon.IsEgg || dragon.IsPrePare){
			ShowDragonEgg();
		}
		else{
			// Stops any running countdown before switching to the hatched view.
			if (IsInvoking ("updatetime")) {
				CancelInvoke ("updatetime");
			}
			ShowDragon ();
		}
	}

	void ShowDragonEgg ()
	{
		MainGame.Instance.city.dragonPoint.SetActive(false);
		mesh.gameObject.SetActive(true);
		mesh.material.mainTexture = Resources.Load("Textures/Dragon/dragonegg") as Texture2D;
		// Cancels first so that a repeated Show does not start a second once-per-second timer.
		if (IsInvoking ("updatetime")) {
			CancelInvoke ("updatetime");
		}
		if (dragon.IsNotOpen) {
			// In the not-opened state the hand appears only after the first-time experience is
			// complete.
			hand.gameObject.SetActive (PlayerProxy.Instance.FTEComplete);
			countDownGroup.gameObject.SetActive(false);
		}
		else {
			hand.gameObject.SetActive (false);

			// A delay of 0 runs the first tick immediately.
			InvokeRepeating ("updatetime", 0, 1f);
		}
	}

	void updatetime ()
	{
		if(dragon.bornTime > 0)
		{
			countDownGroup.gameObject.SetActive(true);
			lblCountDown.text = SELSAVIO.I18N.I18n.T("common.hatching") + ": " + Formatter.FormatTime(dragon.bornTime,false);
		}
		else 
		{
			// When hatching time runs out, the timer stops, the countdown hides, the hand appears
			// and the dragon switches to its prepare state.
			CancelInvoke("updatetime");

			countDownGroup.gameObject.SetActive(false);
			hand.gameObject.SetActive (true);
			dragon.changePrepare();
		}

	}

	public void ShowTransforming()
	{
		// Timeline: at once, hide the hand, turn off the colliders and start the glow; at 3s fade
		// the egg; at 4.2s show the birth effect; at 6s refresh the status and reset the point's
		// scale; at 8s play the scale tween; at 9s turn the point's collider back on.
		hand.gameObject.SetActive (false);
		dragon.transform ();
		disableDragonPointCollider ();
		mesh.transform.GetComponent<BoxCollider> ().enabled = false;
		eggGlowEffect.SetActive (true);
		Invoke ("tweenHideDragonEgg", 3f);
		Invoke ("showDragonBirthEffect", 4.2f);
		Invoke ("showDragonPoint", 6f);
		Invoke ("tweenScaleDragon", 8f);
		Invoke ("enableDragonPointCollider", 9f);
	}
	void tweenHideDragonEgg(){
		eggGlowEffect.SetActive (false);
		mesh.transform.GetComponent<TweenAlpha> ().Play ();
	}
	void showDragonBirthEffect(){
		dragonBirthEffect.SetActive (true);
	}
	void showDragonPoint(){
		// UpdateStatus picks ShowDragon only if the dragon has left its egg states by this point.
		UpdateStatus ();
		TweenScale tweenScale = MainGame.Instance.city.dragonPoint.GetComponent<TweenScale> ();
		// Starts the dragon point at the tween's start scale so that the 8s Play grows it from
		// there.
		MainGame.Instance.city.dragonPoint.transform.localScale = tweenScale.from;
	}
	void tweenScaleDragon(){
		MainGame.Instance.city.dragonPoint.GetComponent<TweenScale> ().Play ();
		dragonBirthEffect.SetActive (false);
	}
	void ShowDragon()
	{
		mesh.gameObject.SetActive(false);
		hand.gameObject.SetActive(false);
		countDownGroup.gameObject.SetActive(false);

		MainGame.Instance.city.dragonPoint.SetActive(true);
	}
	void enableDragonPointCollider(){
		setDragonPointCollider (true);
	}
	void disableDragonPointCollider(){
		setDragonPointCollider (false);
	}

	void setDragonPointCollider(bool isEnable){
		// The collider toggled is the one on the DragonPoint's dragonSlot, not on the dragon point
		// itself.
		BoxCollider box = MainGame.Instance.city.dragonPoint.GetComponent<DragonPoint> ().dragonSlot.GetComponent<BoxCollider> ();
		box.enabled = isEnable;
	}

	public void onClick(){

		// After the hit effect: not opened starts the first-time flow; egg or preparing with a
		// born time opens the egg; every other case calls ClickHandler. Nothing at all happens
		// while ClickHandler is null.
		slot.AddHitEffect(this.gameObject, false, ()=>{
					if (ClickHandler != null) {
						if (dragon.IsNotOpen) {
							DragonProxy.Instance.StartDragonFTE ();
						} else if (dragon.IsEgg || dragon.IsPrePare) {
							if (dragon.HasBornTime) {
								if (OpenDragonEggHandler != null) {
									OpenDragonEggHandler (dragon);
								}
							} else {
								ClickHandler (dragon);
							}
						} else {
							ClickHandler (dragon);
						}
					}
			}
		);
	}
}
