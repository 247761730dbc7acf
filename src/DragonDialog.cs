/*
 * Shows one dragon in two modes: as an egg with a hatching countdown, or as a grown dragon with
 * power, an affection water level and stroke, talk and travel cooldowns. Awake localizes the fixed
 * labels and clones the help panel. SetData stores a DragonVO, sets which group and buttons are
 * active, and restarts a once-a-second updatetime tick that re-reads the same object's countdown
 * fields. Click methods forward that stored dragon through public Action fields, which
 * DragonDialogViewMediator subscribes to. Update re-pins render queues every frame.
 */
using UnityEngine;

using SELSAVIO;
using SELSAVIO.I18N;
using GKI18N = SELSAVIO.I18N.I18n;

[RequireComponent(typeof(__RegisterMediator))]
[SELSAVIO.MVC.Register(typeof(DragonDialogViewMediator))]
[ContentID("dragon_content")]
public class DragonDialog : GKContent {

    /// <summary>
    /// Each Action is raised only by its matching click method below. A null field means nobody
    /// listens, and that click is ignored.
    /// </summary>
    public System.Action<DragonVO> OnCallDragonHandler;
    public System.Action<DragonVO> OnTravalHandler;
    public System.Action<DragonVO> OnStrokeHandler;
    public System.Action<DragonVO> OnFeedHandler;
    public System.Action<DragonVO> OnTalkHandler;
    public System.Action<DragonVO, DRAGON_PROP> OnOpenDragonPropHandler;

	public UILabel lblDragonName;
	public UISprite btnEditName;

	public GameObject eggGroup;
	public UILabel lblCountDown;

	public UILabel lblDragon;
	public UIHelpContent helpContent;
	public UIButton lblHelp;
  
	public GameObject dragonGroup;

	public UILabel lblTraval;
	public UILabel lblTravalTime;
	public UIButton btnTraval;
	public UILabel lblPower;

	public UILabel lblLoveTitle;
	public UILabel lblLoveValue;
	public UILabel lblLoveDownTime;
	public GameObject loveGroup;
	public UILabel lblStroke;
	public UILabel lblStokeTime;
	public UIButton btnStroke;

	public UILabel lblFeed;
	public UIButton btnFeed;

	public UILabel lblTalk;
	public UILabel lblTalkTime;
	public UIButton btnTalkTime;

	public SimpleWater water;
	public UIPanel waterPanel;

	public UILabel lblUpgrade;
	public UILabel lblSkill;
	public UILabel lblTalent;
	public UILabel lblTouchPoint;
	public UILabel lblTalkPoint;
	/// <summary>
	/// This is set only by SetData and is null until then. updatetime dereferences it without a
	/// check, so SetData must run before the timer starts.
	/// </summary>
	private DragonVO dragon;
	public UIPanel dragonPanel;
	public DepthAdjust depth;
	/// <summary>
	/// The localized texts are assigned once here. SetData rewrites only the dynamic labels, not
	/// these.
	/// </summary>
	public void Awake()
	{
		InitHelpContent();
	    loveGroup.gameObject.SetActive(true);

	    lblDragon.text = GKI18N.T("common.calldragon");
	    lblLoveTitle.text = GKI18N.T("common.dragon.lovetitle");
	    lblStroke.text = GKI18N.T("common.strokedragon");
	    lblFeed.text = GKI18N.T("common.feeddragon");
	    lblTalk.text = GKI18N.T("common.talkdragon");
	    lblUpgrade.text = GKI18N.T("common.upgrade");
	    lblSkill.text = GKI18N.T("common.skills");
	    lblTalent.text = GKI18N.T("common.talent");
	    lblTraval.text = GKI18N.T("common.travaldragon");

	}

	/// <summary>
	/// The help panel is parented to this dialog at (300, -190) and hidden until OnClickHelp shows
	/// it. Its close callback restores the help button, which OnClickHelp hid.
	/// </summary>
	public void InitHelpContent() {
		// The prefab field is replaced by its instance, so calling this twice would clone the
		// clone.
		helpContent = GameObject.Instantiate<UIHelpContent>(helpContent);
		helpContent.transform.parent = this.transform;
		helpContent.transform.Reset();
		helpContent.transform.localPosition = new Vector3(300, -190, 0);
		helpContent.Hide();
		helpContent.SetAttr(GKI18N.T("dialogs.dragon.title"), GKI18N.T("dragon.help.helpcontent"), () => {
			lblHelp.gameObject.SetActive(true);
			helpContent.Hide();
		});
	}

	/// <summary>
	/// This runs again after feeding and on every "update_dragon_status" notification, so each step
	/// must tolerate being repeated on the same dialog.
	/// </summary>
	public void SetData(DragonVO dragon)
	{
        this.dragon = dragon;
        lblDragonName.text = this.dragon.name;
        // Vector3 is a struct, so this copy is edited and then assigned back to the transform.
        var localPos = btnEditName.transform.localPosition;
        // The edit button sits 10 units past the name's right edge, taking 550 as the name's
        // centre x. Example: name 200 and button 40 give 550 + 120 + 10 = 680.
        localPos.x = 550 + (((int)lblDragonName.width + (int)btnEditName.width) * 0.5f) + 10;
        btnEditName.transform.localPosition = localPos;
        // Point gains get a leading plus sign. Example: touchPoint 5 shows "+5".
        lblTouchPoint.text = "+" + dragon.touchPoint;
        lblTalkPoint.text = "+" + dragon.talkPoint;

	    // The egg and dragon groups are exclusive, so exactly one is active after this branch.
	    if (this.dragon.IsEgg)
	    {
	        eggGroup.SetActive(true);
	        dragonGroup.SetActive(false);
	    }
	    else
	    {
	        eggGroup.SetActive(false);
	        dragonGroup.SetActive(true);

	        // When affection is full, stroke and talk stay enabled whatever their cooldowns are.
	        if (dragon.LoveFull == false) {
	            if (this.dragon.touchTime > 0) {
                    Utils.disabledButton(btnStroke);
	            } else {
                    Utils.enabledButton(btnStroke);
	            }

	            if (this.dragon.talkTime > 0) {
                    Utils.disabledButton(btnTalkTime);
	            } else {
                    Utils.enabledButton(btnTalkTime);
	            }

                Utils.enabledButton(btnFeed);
	        } else {
                Utils.enabledButton(btnStroke);
                Utils.enabledButton(btnTalkTime);
                Utils.enabledButton(btnFeed);
	        }
        
	        lblPower.text =
	                GKI18N.T("common.power") + ": " + this.dragon.power.FormatWithComma();

	        // Water height is the affection fraction scaled to at most 0.76. maxLoveValue must be
	        // non-zero.
	        water.SetHeight(this.dragon.loveValue * 1f / this.dragon.maxLoveValue * 0.76f, false, false);
	    }

	    // Cancelling before restarting keeps repeated SetData calls from stacking several timers.
	    CancelInvoke("updatetime");
		// A zero delay fills the countdown labels immediately, and after that they update every
		// second. InvokeRepeating finds the method by its string name, so renaming updatetime
		// would silently stop the timer.
		InvokeRepeating("updatetime", 0, 1);
	}

    /// <summary>
    /// Ticks once a second. It stops itself when nothing is counting down and, for an egg,
    /// refreshes dragon info once hatching time reaches zero.
    /// </summary>
    private void updatetime() {
        if (dragon.IsEgg)
        {
            if (dragon.bornTime > 0)
            {
                // While bornTime is positive, only the hatching label is updated, and the tick
                // keeps running.
                lblCountDown.text = GKI18N.T("common.hatching") + ": " + Formatter.FormatTime(dragon.bornTime);
            }
            else
            {
                // When hatching time runs out, the tick stops and fresh dragon info is requested.
                // Nothing here restarts the timer; only a later SetData call does.
                CancelInvoke("updatetime");
                DragonProxy.Instance.GetDragonInfo();
            }

        }
        else
        {
            // Each countdown or affection branch that still has something to show sets this flag.
            // If none does, the timer is cancelled at the end of the tick.
            bool keepTicking = false;
            // Travel time is shown only while the dragon is travelling and time remains. Otherwise
            // the label is blanked.
            if (dragon.IsTravaling && dragon.travalTime > 0)
            {
                lblTravalTime.text = Formatter.FormatTime(dragon.travalTime);
                keepTicking = true;
            }
            else
            {
                lblTravalTime.text = "";
            }

            if (dragon.touchTime > 0)
            {
                lblStokeTime.text = Formatter.FormatTime(dragon.touchTime);
                keepTicking = true;
                // Full affection keeps stroke and talk enabled, as SetData leaves them.
                if (!dragon.LoveFull) Utils.disabledButton(btnStroke);
            }
            else
            {
                lblStokeTime.text = "";
                // With no stroke cooldown, the button is re-enabled on every tick, even if it is
                // already enabled.
                Utils.enabledButton(btnStroke);
            }

            if (dragon.talkTime > 0)
            {
                lblTalkTime.text = Formatter.FormatTime(dragon.talkTime);
                keepTicking = true;
                if (!dragon.LoveFull) Utils.disabledButton(btnTalkTime);
            }
            else
            {
                lblTalkTime.text = "";
                Utils.enabledButton(btnTalkTime);
            }

            if (dragon.loveValue > 0)
            {
                // Affection is shown as current over maximum. Example: 30 of 100 shows "30/100".
                lblLoveValue.text = dragon.loveValue + "/" + dragon.maxLoveValue;
                lblLoveDownTime.text = "";
                // Positive affection keeps the timer running even with no cooldowns, so the tick
                // continues until it is 0.
                keepTicking = true;

            }
            else
            {
                // At zero affection, the value still shows its maximum, as "0/100", and this
                // branch does not keep the tick alive.
                lblLoveValue.text = "0/" + dragon.maxLoveValue;
                lblLoveDownTime.text = "";
            }

            if (!keepTicking)
            {
                CancelInvoke("updatetime");
            }
        }
    }

	/// <summary>
	/// The help button stays hidden until the help panel's close callback shows it again.
	/// </summary>
	public void OnClickHelp() {
		lblHelp.gameObject.SetActive(false);
		helpContent.Show();
	}

	public void OnCallDragon()
	{
		// Calling the dragon only applies while it is still an egg.
		if( this.OnCallDragonHandler != null && this.dragon.IsEgg)
		{
			this.OnCallDragonHandler(this.dragon);
		}
	}

	/// <summary>
	/// Clicking the love area has no effect.
	/// </summary>
	public void OnClickLove()
	{
	}

    /// <summary>
    /// The stroke, feed, talk and travel clicks each pass the stored dragon as it is, with no state
    /// checks of their own. Any cooldown or affection rules come only from button enabling in
    /// SetData and updatetime.
    /// </summary>
    public void OnStrokeDragon() {
        if (OnStrokeHandler != null) {
            OnStrokeHandler(dragon);
        }
    }

    public void OnFeedDragon() {

        if (OnFeedHandler != null) {
            OnFeedHandler(dragon);
        }

    }

    public void OnTalkDragon() {
        if (OnTalkHandler != null) {
            OnTalkHandler(dragon);
        }
    }

    public void OnTravalDragon() {
        if (OnTravalHandler != null) {
            OnTravalHandler(dragon);
        }
    }

    public void OnClickChangeName()
	{
		// The rename window gets an item list holding only the dragon-rename item id. The empty
		// callback adds no follow-up once the window is done.
		GetAndUseItemData _data = new GetAndUseItemData(new int[1]{ItemProxy.ID_CHANGE_DRAGON_NAME}, null, string.Empty,null, null, null, true);
		QuickWindow.instance.Show("player_changename_content", _data, () => {});

	}

	public void Update()
	{
		// Each frame, the dragon and water render queues are kept one above their panels' starting
		// queues so they draw over the panel contents.
		depth.renderQueue = dragonPanel.startingRenderQueue + 1;
		// The water material's queue is written only when it differs from the panel's, while the
		// depth queue is assigned on every frame.
		if (water.myMaterial.renderQueue != waterPanel.startingRenderQueue + 1) {
			water.myMaterial.renderQueue = waterPanel.startingRenderQueue + 1;
		}
	}
	/// <summary>
	/// The upgrade, skill and talent clicks share one handler and differ only in the DRAGON_PROP
	/// value they pass.
	/// </summary>
	public void OnClickUpgrade()
	{
        if (OnOpenDragonPropHandler != null) {
            OnOpenDragonPropHandler(dragon, DRAGON_PROP.UPGRADE);
        }
	}

	public void OnClickSkill()
	{
        if (OnOpenDragonPropHandler != null) {
            OnOpenDragonPropHandler(dragon, DRAGON_PROP.SKILL);
        }
	}

	public void OnClickTalent()
	{
        if (OnOpenDragonPropHandler != null) {
            OnOpenDragonPropHandler(dragon, DRAGON_PROP.TALENT);
        }
	}
}
