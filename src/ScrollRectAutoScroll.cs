/*
 * Keeps the focused Selectable of a ScrollRect's content in view by mapping its index among the
 * content's Selectables to a vertical normalized position and easing toward it each frame. Update
 * rebuilds that list once whenever the content has children and the flag is clear (after OnEnable,
 * resetScrollView or a spell of empty content), and snaps straight to the current selection. After
 * that, navigation input only sets a new target. While the pointer is over the view, the target
 * follows the actual position so mouse scrolling is not pulled back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

 
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectAutoScroll : MonoBehaviour,
    IPointerEnterHandler,
    IPointerExitHandler
{
    public float scrollSpeed = 10.0f; // Adjust speed as needed
    bool bChildrenSet;
    bool mouseOver = false;
 
    readonly List<Selectable> m_Selectables = new List<Selectable>();
    ScrollRect m_ScrollRect;
    
    /// <summary>
    /// Scroll target; (0, 1) is the top of a vertical view, with x kept at 0.
    /// </summary>
    Vector2 m_NextScrollPosition = Vector2.up;
 
    public void resetScrollView(){
        bChildrenSet = false;
    }

    void InputScroll()
    {
        if ( m_Selectables.Count > 0) {
            if ( Input.GetAxis ("Vertical") != 0 || Input.GetAxis ("Horizontal") != 0 || Input.GetButtonDown ("Horizontal") || Input.GetButtonDown ("Vertical") || Input.GetButton ("Horizontal") || Input.GetButton ("Vertical") ) { 
                ScrollToSelected(false); 
            }
        }
    }
 
    void ScrollToSelected(bool quickScroll)
    {
        int selectedIndex = -1;
        Selectable selectedElement = EventSystem.current.currentSelectedGameObject
            ? EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>()
            : null;
 
        if (selectedElement)
        {
            selectedIndex = m_Selectables.IndexOf(selectedElement);
        }
 
        if (selectedIndex > -1)
        {
            // Index 0 maps to 1 (top) and the last index to 0 (bottom); with 5 entries, index 2
            // gives 1 - 2/4 = 0.5. A lone entry gives 1 rather than dividing by zero.
            float nextY = m_Selectables.Count > 1 ? 1 - (selectedIndex / (m_Selectables.Count - 1f)) : 1f;
            if (quickScroll)
            {
                m_ScrollRect.normalizedPosition =
                    new Vector2(0, nextY);
 
                m_NextScrollPosition = m_ScrollRect.normalizedPosition;
            }
            else
            {
                m_NextScrollPosition = new Vector2(0, nextY);
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        mouseOver = true;
    }

    public void OnPointerExit(PointerEventData eventData) {
        mouseOver = false;
    }
 
    void OnEnable()
    {
        bChildrenSet = false;
    }
 
    void Awake()
    {
        m_ScrollRect = GetComponent<ScrollRect>();
    }
 
    void Update()
    {

        if (m_ScrollRect.content.childCount > 0)
        {
            if (!bChildrenSet && m_ScrollRect)
            { 
                m_ScrollRect.content
                    .GetComponentsInChildren(m_Selectables);

                ScrollToSelected(true);
            }
            // Set after the refill so the list is rebuilt only once per filling of the content.
            bChildrenSet = true;
        }
        else
        {
            bChildrenSet = false;
        }

        InputScroll();

        // Unscaled time keeps the easing running while the time scale is 0; with scrollSpeed 10 at
        // 60 fps, each frame covers about a sixth of the remaining distance.
        if(!mouseOver){
            // Interpolate the scroll position using Lerp
            m_ScrollRect.normalizedPosition = Vector2.Lerp(
                m_ScrollRect.normalizedPosition,
                m_NextScrollPosition,
                scrollSpeed * Time.unscaledDeltaTime
            );
        }
        else{
            // Tracking the real position means leaving the view does not snap back to an old
            // target.
            m_NextScrollPosition = m_ScrollRect.normalizedPosition;
        } 
    }
}
