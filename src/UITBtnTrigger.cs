/*
 * Handles pointer down, up and click events. On the one kind selected by type, it shows or hides
 * every UITween listed in ids, depending on useShow.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UITBtnTrigger : MonoBehaviour, IPointerUpHandler, IEventSystemHandler, IPointerDownHandler, IPointerClickHandler
{
	public UITBtnTrigger.UITweenButtonEventType type;
	public bool useShow = true;
    public string[] ids = new string[]
    {
        string.Empty
    };

	public void OnPointerDown(PointerEventData eventData)
	{
		if (this.type == UITBtnTrigger.UITweenButtonEventType.OnDown)
		{
			this.Trigger();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (this.type == UITBtnTrigger.UITweenButtonEventType.OnUp)
		{
			this.Trigger();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
        if (this.type == UITBtnTrigger.UITweenButtonEventType.OnClick)
		{
			this.Trigger();
		}
	}

	private void Trigger()
	{
		for (int i = 0; i < this.ids.Length; i++)
		{
			if (useShow)
			{
				UITween.ShowTween(this.ids[i]);
			}
			else
			{
				UITween.HideTween(this.ids[i]);
			}
		}
	}

	public enum UITweenButtonEventType
	{
        /// <summary>
        /// OnClick is the first member, so it is the type a new component starts with.
        /// </summary>
        OnClick,
		OnUp,
		OnDown
	}
}
