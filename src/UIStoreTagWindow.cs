/*
 * Switches between store tabs, where each TagStore pairs a tag value with its page object and tab
 * button. Awake hides all pages. Start and later re-enables call OnShow, which reads the requested
 * tab from the UIWindowNew parameter. ChangeOnTag then activates the matching page and styles its
 * button as selected.
 */
using UnityEngine;

public class UIStoreTagWindow : MonoBehaviour
{

    [System.Serializable]
    public class TagStore
    {
        public StoreTag storetag;
        public GameObject go;
        public UIButton btn;
    }

    [SerializeField]
    private TagStore[] tags;
    private bool isStart;
    void Awake()
    {
        DisActiveAllTags();
    }

    // Use this for initialization
    void Start()
    {
        isStart = true;
        OnShow();
    }

    /// <summary>
    /// The first enable comes before Start, so isStart stops OnShow from running twice on the first
    /// open.
    /// </summary>
    void OnEnable()
    {
        if (isStart)
        {
            OnShow();
        }
    }
    private void DisActiveAllTags()
    {
        foreach (var tag in tags)
        {
            tag.go.SetActive(false);
            tag.btn.isEnabled = false;
        }
    }
    public void OnShow()
    {

        Params.Param p = GetComponent<UIWindowNew>().mParam;
        int tag_index = p.GetInt();
        // Values 1 to 3 pick that tab. Anything else opens pifu and asks the first page's
        // UIStoreWindow to show its owned list, so tags[0] must be that page.
        if (tag_index == 1 || tag_index == 2 || tag_index == 3)
        {
            ChangeOnTag((StoreTag)tag_index);
        }
        else
        {
            ChangeOnTag(StoreTag.pifu);
            tags[0].go.GetComponent<UIStoreWindow>().IsSkinClick = true;
        }
    }

    public void ChangeOnTag(StoreTag tag)
    {
        // Zero is treated as pifu.
        if (tag == 0)
            tag = StoreTag.pifu;
        for (int i = 0; i < tags.Length; i++)
        {
            if (tag == tags[i].storetag)
            {
                tags[i].go.SetActive(true);
                tags[i].btn.isEnabled = false;
                // The selected button is disabled so it can't be clicked again, and gets sprite
                // suffix 2 and a 1.1 scale. For example, a tag named pifu uses "anniu_pifu2" while
                // selected and "anniu_pifu1" otherwise.
                tags[i].btn.normalSprite = "anniu_" + tags[i].storetag.ToString() + 2;
                tags[i].btn.gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }
            else
            {
                tags[i].go.SetActive(false);
                tags[i].btn.isEnabled = true;
                tags[i].btn.normalSprite = "anniu_" + tags[i].storetag.ToString() + 1;
                tags[i].btn.gameObject.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// A button that is not in tags leaves the current tab unchanged.
    /// </summary>
    public void handleOnBtn(UIButton btn)
    {
        TagStore targetTag = null;
        foreach (var item in tags)
        {
            if (btn == item.btn)
            {
                targetTag = item;
                break;
            }
        }
        if (targetTag != null)
        {
            ChangeOnTag(targetTag.storetag);
        }
    }

    /// <summary>
    /// Closing is ignored until Start has run.
    /// </summary>
    public void OnCloseBtnClick()
    {

        if (isStart)
        {
            this.gameObject.SetActive(false);
        }


    }
}
