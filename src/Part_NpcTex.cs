/*
 * Shows a named texture on this object through a RawImage. Init hides the view held by
 * mPlayerTexObj when one is set, makes sure a RawImage exists and is enabled, then loads the
 * texture through SharedAsset and the window's asset lookup. When loading yields no loader, the
 * RawImage keeps whatever texture it had.
 */
using UnityEngine;
using UnityEngine.UI;

public class Part_NpcTex : MonoBehaviour
{
    private int mCurIconIdx = 0;
    private ViewObj mPlayerTexObj;
    private RawImage mRawImage;

    public class ViewObj
    {
        public UIViewBase View;
        public Transform Root;
        public Image ImageBg;
        public Image ImageCloth;
        public Image ImageWeapon;

        public ViewObj(UIViewBase view)
        {
            View = view;
            if (Root == null)
            {
                Root = view.GetCommon<Transform>("Root");
            }
            if (ImageBg == null)
            {
                ImageBg = view.GetCommon<Image>("ImageBg");
            }
            if (ImageCloth == null)
            {
                ImageCloth = view.GetCommon<Image>("ImageCloth");
            }
            if (ImageWeapon == null)
            {
                ImageWeapon = view.GetCommon<Image>("ImageWeapon");
            }

        }
    }

    public void Init(WindowBase win, string texName)
    {
        if (mPlayerTexObj!=null)
        {
            mPlayerTexObj.View.gameObject.SetActive(false);
        }
        SetRawImageEnable(true);
        var loader = SharedAsset.Instance.LoadSpritePart<Texture>(texName);
        if (loader!=null)
        {
            mRawImage.texture = win.GetAsset<Texture>(loader);
        }
    }

    private void SetRawImageEnable(bool isEnable)
    {
        // Disabling only looks up an existing RawImage and never adds one. Enabling adds one
        // through CheckAddComponent when it is missing, so Init can assume mRawImage is set
        // afterwards.
        if (isEnable == false)
        {
            if (mRawImage == null)
            {
                mRawImage = this.gameObject.GetComponent<RawImage>();
            }
            if (mRawImage != null)
            {
                mRawImage.enabled = false;
            }
        }
        else
        {
            if (mRawImage == null)
            {
                mRawImage = UIExtend.CheckAddComponent<RawImage>(this.gameObject);
            }
            mRawImage.enabled = true;
        }
    }
}
