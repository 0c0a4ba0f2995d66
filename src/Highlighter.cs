/*
 * Recolours a text label and swaps an icon sprite for a button or toggle, based on hover and
 * selection. The interface callbacks only set the pointerEnter and pointerPressed flags. Update
 * re-reads them every frame and picks one of Enter, Exit or Pressed. For a toggle, being on also
 * counts as highlighted. Selection through the event system counts as pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Highlighter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    public bool resetOnEnable;
    public Text text;
    public UIType uiType = UIType.toggle;
    public Color colorEnter = Color.white;
    public Color colorExit = Color.white;
    public Color colorPressed = Color.white;
    public Image icon;
    public Sprite iconImageHover;
    public Sprite iconImagePressed;
    public bool usePressed;
    private Toggle toggle;
    private bool pointerEnter;
    private bool pointerPressed;
    private EventSystem system;
    private Sprite iconImageNormal;
    private bool useOnEnable;


    private void Start()
    {
        if (icon)
        {
            iconImageNormal = icon.sprite;
        }

        // OnEnable runs before Start, so the reset is skipped on the first enable and applies only
        // to later re-enables.
        useOnEnable = resetOnEnable;
        GetUiType();
    }

    private void Update()
    {
        // Re-read each frame; with no event system the visuals stay as they were.
        system = EventSystem.current;

        if (system == null)
            return;

        if (uiType == UIType.button)
        {
            GetUiButton();
        }
        else
        {
            GetUiToggle();
        }
    }

    private void OnEnable()
    {
        if (useOnEnable)
        {
            pointerEnter = false;
            Exit();
        }
    }

    private void GetUiType()
    {
        if (uiType == UIType.toggle)
        {
            // A button type leaves toggle null, since only GetUiToggle reads it.
            toggle = GetComponent<Toggle>();
        }
    }

    private void GetUiButton()
    {
        // Trace: hovered and not selected gives Enter. Selected sets pointerPressed, which skips
        // Enter and falls through to Pressed.
        if (pointerEnter || gameObject == system.currentSelectedGameObject)
        {
            if (!pointerPressed)
            {
                Enter();
                return;
            }
        }

        if (!pointerEnter && !pointerPressed)
        {
            Exit();
        }
        else if (pointerPressed)
        {
            Pressed();
        }
    }

    private void GetUiToggle()
    {
        // A toggle that is on keeps the highlight even after the pointer leaves.
        if (toggle.isOn || pointerEnter || gameObject == system.currentSelectedGameObject)
        {
            if (!pointerPressed)
            {
                Enter();
                return;
            }
        }

        if (!pointerEnter && !pointerPressed)
        {
            Exit();
        }
        else if (pointerPressed) 
        {
            Pressed();
        }
    }

    private void Enter()
    {
        if (text)
        {
            text.color = colorEnter;
        }

        if (icon)
        {
            icon.sprite = iconImageHover;
        }
    }

    private void Exit()
    {
        if (text)
        {
            text.color = colorExit;
        }

        if (icon)
        {
            // Restores the sprite captured in Start, or null if the icon was missing at Start.
            icon.sprite = iconImageNormal;
        }
    }

    private void Pressed()
    {
        // With usePressed off, the colour and sprite from the previous frame stay unchanged.
        if (usePressed)
        {
            if (text)
            {
                text.color = colorPressed;
            }

            if (icon)
            {
                icon.sprite = iconImagePressed;
            }
        }
    }

    public enum UIType
    {
        button,
        toggle
    }

    #region Interface Events

    /// <summary>
    /// Selection is what marks the element as pressed, and deselection clears it.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        pointerPressed = true;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        pointerPressed = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        pointerEnter = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pointerEnter = false;
    }

    #endregion
}
