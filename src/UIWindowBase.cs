/*
 * Base for UI windows: on Awake each window with dynamic depth stacks its canvas sorting order
 * above the newest open window, and Close unregisters it from UIManager, destroys it and runs the
 * close callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(GraphicRaycaster))]
[RequireComponent(typeof(CanvasGroup))]
public class UIWindowBase : MonoBehaviour
{
	[SerializeField]
	protected Canvas m_Canvas;
	[SerializeField]
	protected CanvasGroup m_CanvasGroup;
	[SerializeField]
	protected bool m_IsStaticDepth;

    public Action OnCloseOpen;

	public bool IsStaticDepth
	{
		get
		{
			return m_IsStaticDepth;
		}
	}

	public int Depth
	{
		get
		{
			return m_Canvas.sortingOrder;
		}
	}

	protected virtual void Awake()
	{
		//获取当前层级的深度
		m_Canvas.overrideSorting = true;
		int nowDepth = UIManager.Instance != null ? UIManager.Instance.GetCurrentWindowDepth() : 0;
		if (!m_IsStaticDepth)
		{
			// e.g. a top depth of 60 gives 70; with no dynamic window open the depth is 0 and the
			// window starts at 50.
			if (nowDepth > 0)
			{
				m_Canvas.sortingOrder = nowDepth + 10;
			}
			else
			{
				m_Canvas.sortingOrder = 50;
			}
		}
	}

	public virtual void Close()
	{
		UIManager.Instance.RemoveWindow(this);
		GameObject.Destroy(gameObject);

        if (OnCloseOpen != null) {
			// Destroy is deferred to the end of the frame, so the callback still runs on a live
			// object.
			OnCloseOpen();
		}
	}

    public void Active(bool active) {
        m_CanvasGroup.alpha = active ? 1 : 0;
    }


	protected IEnumerator MoveScaleTo(Vector3 pos, Image mask)
	{
		if (mask != null)
		{
			Color maskColor = mask.color;
			maskColor.a = 0;
			mask.color = maskColor;
		}

		Vector3 endPos = pos;
		Vector3 startPos = transform.position;
		float duration = 0.5f;
		yield return new WaitWhile(() =>
		{
			// Over 0.5 s of unscaled time the window moves from its position to pos while
			// shrinking from full scale toward zero, then closes.
			transform.position = Vector3.Lerp(startPos, endPos, 1 - duration / 0.5f);
			transform.localScale = Vector3.one * (duration / 0.5f);
			duration -= Time.unscaledDeltaTime;
			return duration > 0;
		});
		Close();
	}

	private void Reset()
	{
		BindingInit();
	}

	/// <summary>
	/// 绑定编辑器，仅编辑器模式调用
	/// </summary>
	[ContextMenu("Binding Init")]
	void BindingInit()
	{
		m_Canvas = gameObject.GetComponent<Canvas>();
		m_CanvasGroup = gameObject.GetComponent<CanvasGroup>();
	}
}
