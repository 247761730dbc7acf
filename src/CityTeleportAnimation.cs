/*
 * Plays a castle teleport in which the city tweens position and alpha with a trail while the
 * parent HexCell's castle state is hidden. When the tween ends, onCityTweenFinished schedules the
 * trail, smoke and restore steps with Invoke. AlliedCityPlay runs the same tweens in reverse and
 * ends by deactivating the object. isCity tells the finish handler which kind of run ended.
 * isPlaying stays true until the last step, so reset knows whether there is anything to undo.
 */
using UnityEngine;

public class CityTeleportAnimation : MonoBehaviour {

    public bool isPlaying { get; set;}
    
    private bool isCity = false;

	public void play(){
		// A deactivation still pending from an earlier allied run would otherwise switch this
		// object off in the middle of the animation.
		this.CancelInvoke("hideAlliedCity");
        
		TweenPosition tweenPos = GetComponent<TweenPosition> ();
        // Snapping to the tween's start before the trail is cleared and enabled keeps that jump
        // out of the trail.
        transform.localPosition = tweenPos.from;//修改起始位置

		this.cityTweenPositionStart ();
		this.cityTrailStart ();
		this.hideObjects ();
		
        this.isPlaying = true;
        this.isCity = true;
	}
	/// <summary>
	/// 城堡移动动画播放完毕调用
	/// </summary>
	public void onCityTweenFinished(){
		// True only after play; AlliedCityPlay sets it false, so the end of an allied run takes
		// the shorter branch.
		if(this.isCity){
			this.citySmokeStart();
			this.Invoke("cityTrailStop", 0.25f);
			this.Invoke("citySmokeStop",1f);
			// Timeline after arrival: trail off at 0.25 s, smoke off at 1 s, then castle state
			// restored and isPlaying cleared at 1.3 s.
			this.Invoke("resumeObjects",1.3f);
			this.isCity = false;
		}else{
			this.Invoke("cityTrailStop", 0.25f);
			this.Invoke("hideAlliedCity", 0.5f);
		    // Cleared at once while the trail stop and hide are still pending, so a later reset
		    // cancels only the hide.
		    this.isPlaying = false;
		}
		SoundManager.Instance.PlaySound("teleport");
	}
	private void cityTweenPositionStart(){
		TweenPosition tween = GetComponent<TweenPosition> ();
		tween.ResetToBeginning ();
		tween.PlayForward ();

		TweenAlpha tweenAlpha = GetComponent<TweenAlpha> ();
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
	}

	private void cityTrailStart()
	{
		TrailRenderer trailRenderer = GetComponent<TrailRenderer> ();
		// Clear drops points left from the previous run, so the new trail does not connect back to
		// the old position.
		trailRenderer.Clear ();
		trailRenderer.enabled = true;
	}

	private void citySmokeStart(){
		Transform trans = this.transform.Find("partical_system");
		if (trans != null)
		{
			trans.gameObject.SetActive(true);
		}
	}

	private void hideObjects()
	{
		// transform.parent must exist; a parent without a HexCell is skipped.
		HexCell cell = this.transform.parent.GetComponent<HexCell> ();
		if (cell != null) {
			cell.HideCastleState ();
		}	
	}

	protected void cityTrailStop()
    {
		TrailRenderer trailRenderer = GetComponent<TrailRenderer> ();
		trailRenderer.enabled = false;
    }

	protected void citySmokeStop(){
		Transform trans = this.transform.Find("partical_system");
		if (trans != null)
		{
			trans.gameObject.SetActive(false);
		}
	}

	protected void resumeObjects()
    {
		HexCell cell = this.transform.parent.GetComponent<HexCell> ();
		if (cell != null) {
			cell.ShowCastleState();
		}

        // This is the normal end of a city run, so isPlaying clears only after the castle state
        // comes back.
        this.isPlaying = false;
    }

	/// <summary>
	/// Cancels every pending step and restores the end state; when not playing, only a pending
	/// hide of the allied city is cancelled.
	/// </summary>
	public void reset(){
		this.CancelInvoke("hideAlliedCity");
		if(this.isPlaying){
			if(this.IsInvoking("cityTrailStop")){
				this.CancelInvoke("cityTrailStop");
			}
			if(this.IsInvoking("citySmokeStop")){
				this.CancelInvoke("citySmokeStop");
			}
			if(this.IsInvoking("resumeObjects")){
				this.CancelInvoke("resumeObjects");
			}
			if(this.IsInvoking("hideAlliedCity")){
				this.CancelInvoke("hideAlliedCity");
			}
			// The tweens are rewound but not played again, and resumeObjects below restores the
			// castle state.
			TweenPosition tweenPos = GetComponent<TweenPosition>();
			tweenPos.ResetToBeginning();
			TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
			tweenAlpha.ResetToBeginning();
			
			this.cityTrailStop();
			this.citySmokeStop();
			this.resumeObjects();
			this.isPlaying = false;
		}
	}

	public void AlliedCityPlay(){
		this.CancelInvoke("hideAlliedCity");
		this.showAlliedCity();
		this.AlliedCityTweenPositionStart ();
		this.cityTrailStart ();
		this.isPlaying = true;
		this.isCity = false;
	}
	private void AlliedCityTweenPositionStart(){
		TweenPosition tweenPosition = GetComponent<TweenPosition> ();
		// The first PlayReverse sets the direction, so ResetToBeginning snaps to the reverse
		// start; the second then plays from there back toward the tween's from value.
		tweenPosition.PlayReverse ();
		tweenPosition.ResetToBeginning ();
		tweenPosition.PlayReverse ();
		TweenAlpha tweenAlpha = GetComponent<TweenAlpha> ();
		tweenAlpha.PlayReverse ();
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayReverse ();
	}
	private void hideAlliedCity(){
		// Scheduled 0.5 s after an allied tween ends; play, AlliedCityPlay and reset all cancel
		// it.
		gameObject.SetActive (false);
	}
	
	private void showAlliedCity(){
		gameObject.SetActive(true);
	}
}
