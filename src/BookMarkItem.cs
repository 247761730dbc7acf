/*
 * A list row that shows one bookmark's kingdom and coordinates with either its name or an editable
 * name field, and reports delete, click and rename back to listeners through events. SetData must
 * run before any of the handlers fire, because every event passes the bookmark stored there.
 */
using UnityEngine;
using System;
using SELSAVIO;
using GKView;

public class BookMarkItem : ViewListItem
{
    public static string TypeName = "BookMarkItem";

    public UILabel lblK;
    public UILabel lblX;
    public UILabel lblY;
    public UILabel lblName;
    public UIInput txtName;
    public UIButton btnDelete;

    public UILabel newFlag;

    private BookMarkVO bookmark;


    public override string Type
    {
        get
        {
            return TypeName;
        }
    }

    public event Action<BookMarkVO, string> OnTextChangeHandler;
    public event Action<BookMarkVO> OnDeleteBookmarkHandler;
    public event Action<BookMarkVO> OnClickBookmarkHandler;


    public void SetData(BookMarkVO bookmark, bool isEdit = false)
    {
        this.bookmark = bookmark;
        // The [u] tags underline the kingdom and coordinate texts in the label markup.
        this.lblK.text = "[u]K: " + bookmark.kingdomId + "[/u]";
        this.lblX.text = "[u]X: " + bookmark.x + "[/u]";
        this.lblY.text = "[u]Y: " + bookmark.y + "[/u]";
        this.lblName.text = bookmark.name;
        this.txtName.value = bookmark.name;

        this.newFlag.text = SELSAVIO.I18N.I18n.T("common.new");

        // Edit mode swaps the read-only name label for the input field and shows the delete
        // button, while the new flag follows bookmark.isNew in both modes.
        this.newFlag.gameObject.SetActive(bookmark.isNew);
        lblName.gameObject.SetActive(!isEdit);
        txtName.gameObject.SetActive(isEdit);
        btnDelete.gameObject.SetActive(isEdit);
        if (isEdit)
        {
            this.txtName.value = bookmark.name;
        }
    }

    public void OnDeleteBookMark()
    {
        if (this.OnDeleteBookmarkHandler != null)
        {
            this.OnDeleteBookmarkHandler(bookmark);
        }
    }

    public void OnClickBookMark()
    {
        if (this.OnClickBookmarkHandler != null)
        {
            this.OnClickBookmarkHandler(bookmark);
        }
    }

    /// <summary>
    /// Passes the input's current text rather than the stored name, so the listener gets the edited
    /// name next to the unchanged bookmark.
    /// </summary>
    public void SaveData()
    {
        if (this.OnTextChangeHandler != null)
        {
            this.OnTextChangeHandler(bookmark, this.txtName.value);
        }
    }
}
