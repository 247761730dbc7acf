/*
 * Fills in and shows a modal alert from an AlertInfo record and routes its two buttons to that
 * record's callbacks. setData copies the texts, stores the record and lays out the buttons from
 * the bit flags. OnOK and OnCancel then call the callbacks held in that stored record. setData
 * must therefore run before either button is pressed.
 */
using SELSAVIO;
using SELSAVIO.I18N;
using UnityEngine;
using System;

public class Alert : MonoBehaviour {

    public UILabel lblTitle;
    public UISprite titleBg;
    public UILabel lblContent;
    public UILabel lblOK;
    public UILabel lblCancel;
    public UIButton btnOk;
    public UIButton btnCanel;

    public Action confirmCallBack;
    public Action cancelCallback;

    public UISprite red;
    public UISprite normal;
    private AlertInfo info;

    // Use this for initialization
    void Start()
    {
        if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
        {
            // Mirrors the whole alert horizontally for right-to-left layout.
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    /// <summary>
    /// Reads info without a null check, so setData must have run first.
    /// </summary>
    public void OnOK()
    {
        if (info.confirmCallBack != null)
        {
            info.confirmCallBack();
        }
    }

    public void OnCancel()
    {
        if (info.cancelCallback != null)
        {
            info.cancelCallback();
        }
    }

    public void setData(AlertInfo vo)
    {
        info = vo;
        lblTitle.text = vo.title;
        // The title background grows with the label, keeping a fixed 225-unit margin around the
        // text.
        titleBg.width = lblTitle.width + 225;
        lblContent.text = vo.desc;
        lblOK.text = vo.confirmLabel;
        lblCancel.text = vo.cancelLabel;
        // Convert.ToBoolean on an int is true for any non-zero value. flag 6 (CONFIRM_BIT and
        // CANCEL_BIT) shows both buttons side by side at x -114 and 116. flag 2 shows only OK,
        // centred at x 0. flag 4 without CONFIRM_BIT hides both buttons, because cancel is only
        // checked inside the confirm branch.
        if (Convert.ToBoolean(vo.flag & AlertInfo.CONFIRM_BIT))
        {
            btnOk.gameObject.SetActive(true);
            if (Convert.ToBoolean(vo.flag & AlertInfo.CANCEL_BIT))
            {
                btnCanel.gameObject.SetActive(true);
                btnOk.transform.localPosition = new Vector3(-114f, -200f, 0f);
                btnCanel.transform.localPosition = new Vector3(116f, -200f, 0f);
            }
            else
            {
                btnOk.transform.localPosition = new Vector3(0f, -200f, 0f);
                btnCanel.gameObject.SetActive(false);
            }
        }
        else
        {
            btnOk.gameObject.SetActive(false);
            btnCanel.gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Plain data record for one alert, with bit flags in flag choosing which buttons appear.
/// </summary>
public class AlertInfo
{
    public const int NO_BUTTON_BIT = 0x1;
    public const int CONFIRM_BIT = 0x2;
    public const int CANCEL_BIT = 0x4;
    public int flag;
    public string confirmLabel;
    public string cancelLabel;
    public string desc;
    public string title;
    public Action confirmCallBack;
    public Action cancelCallback;

    /// <summary>
    /// By default an alert shows only the confirm button and has no callbacks.
    /// </summary>
    public AlertInfo(string title = "Alert", string desc = "", int flag = CONFIRM_BIT, string confirmLabel = "", Action confirmCallback = null, Action cancelCallback = null, string cancelLabel = "")
    {
        this.title = title;
        this.desc = desc;
        this.flag = flag;
        this.confirmLabel = confirmLabel;
        this.cancelLabel = cancelLabel;
        this.confirmCallBack = confirmCallback;
        this.cancelCallback = cancelCallback;
    }
}
