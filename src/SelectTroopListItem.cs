using System;
using UnityEngine;
using GKClient;

/// <summary>
/// One troop type on the march screen: its icon, level and how many the player has, with a slider
/// and a number field to choose how many march. The screen clamps each choice
/// (UpdateSelectTotal gives back the count it took); changing a count in a saved formation asks
/// the screen to enter edit mode.
/// </summary>
public class SelectTroopListItem : MonoBehaviour
{
    public UITexture ico;
    public UILabel lblLevel;
    public UILabel lblTotal;
    public UISlider slider;
    public UIInput input;

    public Func<int, int, int, int> UpdateSelectTotal;
    public Action<SelectTroopListItem> enterEditModeHandler;
    public Action<SelectTroopListItem> exitEditModeHandler;

    private TroopVO troop;
    private SelectTroopList.MarchMode mode;
    private bool isSetting;

    public void Awake()
    {
        EventDelegate.Add(slider.onChange, OnSliderChange);
        EventDelegate.Add(input.onSubmit, OnInputSubmit);
    }

    public void SetData(TroopVO troop, int selectCount, SelectTroopList.MarchMode mode)
    {
        this.troop = troop;
        this.mode = mode;
        ico.mainTexture = Resources.Load<Texture2D>(ResourceManager.getTroopIcoPath(troop.type_id));
        lblLevel.text = string.Format(SELSAVIO.I18N.I18n.T("common.level.value"), troop.type_id % 100);
        lblTotal.text = ExtraMethods.FormatWithComma(troop.count);
        ShowCount(selectCount);
    }

    public void OnSliderChange()
    {
        if (isSetting)
        {
            return;
        }
        Select(Mathf.RoundToInt(slider.value * troop.count));
    }

    public void OnInputSubmit()
    {
        int count;
        int.TryParse(input.value, out count);
        Select(count);
    }

    private void Select(int count)
    {
        if (mode != SelectTroopList.MarchMode.NORMAL && enterEditModeHandler != null)
        {
            enterEditModeHandler(this);
        }
        ShowCount(UpdateSelectTotal(troop.type_id, count, troop.count));
    }

    private void ShowCount(int count)
    {
        isSetting = true;
        slider.value = troop.count > 0 ? (float)count / troop.count : 0f;
        input.value = count.ToString();
        isSetting = false;
    }
}
