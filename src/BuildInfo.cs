using UnityEngine;
using System;
using SELSAVIO;

/// <summary>
/// A built building's panel: its picture and description, More for the detail of its levels and
/// Destroy to pull it down.
/// </summary>
[ContentIDAttribute("buildinginfo")]
[SELSAVIO.MVC.RegisterAttribute(typeof(BuildInfoMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class BuildInfo : GKContent {
    public UITexture ico;
    public UILabel lblDesc;
    public UILabel lblMore;
    public UILabel lblDestory;

    public event Action OnInfoHandler;
    public event Action OnDestoryHandler;

    public void SetData(BuildingVO buildVO)
    {
        ico.mainTexture = Resources.Load<Texture2D>(buildVO.picPath);
        lblDesc.text = buildVO.Desc;
        lblMore.text = SELSAVIO.I18N.I18n.T("common.more");
        lblDestory.text = SELSAVIO.I18N.I18n.T("common.destroy");
    }

    public void OnInfo()
    {
        if (this.OnInfoHandler != null)
        {
            this.OnInfoHandler();
        }
    }

    public void OnDestory()
    {
        if (this.OnDestoryHandler != null)
        {
            this.OnDestoryHandler();
        }
    }
}
