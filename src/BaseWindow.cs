/*
 * Base for every UI window: Window<T> calls OnWindowOpen after creating a window and OnWindowClose
 * to tear it down. When a subclass returns true from ResourcesWnd, opening also attaches a shared
 * resource bar and fills it with the player's gold and gem.
 */
using UnityEngine;

public class BaseWindow : MonoBehaviour
{
    private GameObject mResourcesWnd;

	public virtual string Name
	{
        get { return string.Empty; }
	}

    public virtual bool ResourcesWnd
    {
        get { return false; }
    }

    public virtual void OnWindowReopen()
    {
        // Unity's overloaded null check skips a window whose object was already destroyed.
        if(this != null)
            NGUITools.SetActive(gameObject, true);
    }

	public virtual void OnWindowOpen()
	{
        if (ResourcesWnd)
        {
            var resourcesWnd = Resources.Load<GameObject>("ResourcesWnd");

            if (!resourcesWnd)
            {
                Debug.LogError("BaseWindow: 找不到预设体[ResourcesWnd]");
                return;
            }

            mResourcesWnd = NGUITools.AddChild(gameObject, resourcesWnd);
            // Three above the host panel's depth so the bar draws over the window; both objects
            // need a UIPanel.
            mResourcesWnd.GetComponent<UIPanel>().depth = transform.GetComponent<UIPanel>().depth + 3;

            OnWindowResources();
        }
	}

	public virtual void OnWindowClose()
	{
        NGUITools.Destroy(gameObject);
	}

    public virtual void OnWindowResources()
    {
        if (!ResourcesWnd)
            return;

        var userAttrib = PlayerDataManager.Instance.UserAttrib;

        var labelGold = mResourcesWnd.transform.GetComponent<UILabel>("AnchorTopRight/LabelGold");
        labelGold.text = userAttrib.Gold.ToString();

        var labelFragment = mResourcesWnd.transform.GetComponent<UILabel>("AnchorTopRight/LabelFragment");
        labelFragment.text = userAttrib.Gem.ToString();
    }
}
