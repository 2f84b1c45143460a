/*
 * Extends EventTrigger so code can subscribe C# events to every UI pointer, drag, selection and
 * navigation callback. Each override first runs the base handler, which fires any triggers set up
 * in the Inspector, then raises the matching event with the same data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIEvent : EventTrigger
{
    /// <summary>
    /// One generic single-argument delegate serves all events, so each event carries its own event
    /// data type.
    /// </summary>
    public delegate void EventParam<T>(T t);

    #region Event
    /// <summary>
    /// 开始拖动事件
    /// </summary>
    public event EventParam<PointerEventData> onBeginDrag;
    /// <summary>
    /// 取消事件
    /// </summary>
    public event EventParam<BaseEventData> onCancel;
    /// <summary>
    /// 取消选中事件
    /// </summary>
    public event EventParam<BaseEventData> onDeselect;
    /// <summary>
    /// 拖动事件
    /// </summary>
    public event EventParam<PointerEventData> onDrag;
    /// <summary>
    /// 放下事件
    /// </summary>
    public event EventParam<PointerEventData> onDrop;
    /// <summary>
    /// 拖动结束事件
    /// </summary>
    public event EventParam<PointerEventData> onEndDrag;
    /// <summary>
    /// 初始化潜在拖动事件
    /// </summary>
    public event EventParam<PointerEventData> onInitializePotentialDrag;
    /// <summary>
    /// 移动事件
    /// </summary>
    public event EventParam<AxisEventData> onMove;
    /// <summary>
    /// 被点击处理事件
    /// </summary>
    public event EventParam<PointerEventData> onPointerClick;
    /// <summary>
    /// 按下事件
    /// </summary>
    public event EventParam<PointerEventData> onPointerDown;
    /// <summary>
    /// 进入事件
    /// </summary>
    public event EventParam<PointerEventData> onPointerEnter;
    /// <summary>
    /// 退出事件
    /// </summary>
    public event EventParam<PointerEventData> onPointerExit;
    /// <summary>
    /// 弹起事件
    /// </summary>
    public event EventParam<PointerEventData> onPointerUp;
    /// <summary>
    /// 鼠标滚动事件
    /// </summary>
    public event EventParam<PointerEventData> onScroll;
    /// <summary>
    /// 选中的处理事件
    /// </summary>
    public event EventParam<BaseEventData> onSelect;
    /// <summary>
    /// 点击提交按钮事件
    /// </summary>
    public event EventParam<BaseEventData> onSubmit;
    /// <summary>
    /// 当选择对象的期间每次Tick（标记）发送
    /// </summary>
    public event EventParam<BaseEventData> onUpdateSelected;
    #endregion

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // The base call comes first, so Inspector-assigned triggers for this event run before code
        // subscribers.
        base.OnBeginDrag(eventData);
        if (onBeginDrag != null)
        {
            onBeginDrag(eventData);
        }
    }

    public override void OnCancel(BaseEventData eventData)
    {
        // Cancel arrives as a plain BaseEventData, so subscribers get no pointer data.
        base.OnCancel(eventData);
        if (onCancel != null)
        {
            onCancel(eventData);
        }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        // Deselect fires on the old selection when the EventSystem selects something else.
        base.OnDeselect(eventData);
        if (onDeselect != null)
        {
            onDeselect(eventData);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (onDrag != null)
        {
            onDrag(eventData);
        }
    }

    public override void OnDrop(PointerEventData eventData)
    {
        // Drop is sent to the object under the pointer when a drag ends there, not to the dragged
        // object.
        base.OnDrop(eventData);
        if (onDrop != null)
        {
            onDrop(eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        // End drag goes to the object that began the drag, wherever the pointer ends.
        base.OnEndDrag(eventData);
        if (onEndDrag != null)
        {
            onEndDrag(eventData);
        }
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        // Sent on pointer down over a draggable object before any drag starts; subscribers can
        // clear eventData.useDragThreshold here to start drags at once.
        base.OnInitializePotentialDrag(eventData);
        if (onInitializePotentialDrag != null)
        {
            onInitializePotentialDrag(eventData);
        }
    }

    public override void OnMove(AxisEventData eventData)
    {
        // Move carries AxisEventData with a direction, from keyboard or gamepad navigation while
        // this object is selected.
        base.OnMove(eventData);
        if (onMove != null)
        {
            onMove(eventData);
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Click fires only when press and release happen on the same object.
        base.OnPointerClick(eventData);
        if (onPointerClick != null)
        {
            onPointerClick(eventData);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (onPointerDown != null)
        {
            onPointerDown(eventData);
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (onPointerEnter != null)
        {
            onPointerEnter(eventData);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (onPointerExit != null)
        {
            onPointerExit(eventData);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        // Pointer up is sent to the object that got the matching pointer down, even if the pointer
        // is released elsewhere.
        base.OnPointerUp(eventData);
        if (onPointerUp != null)
        {
            onPointerUp(eventData);
        }
    }

    public override void OnScroll(PointerEventData eventData)
    {
        base.OnScroll(eventData);
        if (onScroll != null)
        {
            onScroll(eventData);
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        // Select and deselect follow the EventSystem's current selection, not pointer hover.
        base.OnSelect(eventData);
        if (onSelect != null)
        {
            onSelect(eventData);
        }
    }

    public override void OnSubmit(BaseEventData eventData)
    {
        // Submit comes from the submit input while this object is selected.
        base.OnSubmit(eventData);
        if (onSubmit != null)
        {
            onSubmit(eventData);
        }
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        // Fires every frame this object stays selected, so subscribers here run once per frame.
        base.OnUpdateSelected(eventData);
        if (onUpdateSelected != null)
        {
            onUpdateSelected(eventData);
        }
    }
}
