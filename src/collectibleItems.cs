/*
 * Highlights a list entry by turning its background gray when it gains selection or pointer hover,
 * and back to black when it loses them, keeping every child text white. Pointer entry also plays
 * the hover sound through AudioManager. A click resets the entry to black through a listener added
 * in Start. The code field tells the depot list which collectible the entry stands for.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class collectibleItems : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    public string code;
    private AudioManager audioManager;
    Color white = Color.white;
    /// <summary>
    /// Near-black gray used as the highlighted background; black is the resting background.
    /// </summary>
    Color gray = new Color(0.13f, 0.13f, 0.13f, 1);
    Color black = Color.black;

    public void OnSelect(BaseEventData eventData)
    {
        this.GetComponent<Image>().color = gray;
        TextMeshProUGUI[] allTexts = this.transform.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in allTexts)
        {
            text.color = white;
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        this.GetComponent<Image>().color = black;
        TextMeshProUGUI[] allTexts = this.transform.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in allTexts)
        {
            text.color = white;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.GetComponent<Image>().color = gray;
        TextMeshProUGUI[] allTexts = this.transform.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in allTexts)
        {
            text.color = white;
        }
        // Only pointer hover plays a sound; keyboard or gamepad selection through OnSelect is
        // silent.
        audioManager.Play("button-hover1", 1);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.GetComponent<Image>().color = black;
        TextMeshProUGUI[] allTexts = this.transform.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in allTexts)
        {
            text.color = white;
        }
    }

    /// <summary>
    /// Public so the depot list can highlight an entry again when focus returns, without any
    /// pointer event.
    /// </summary>
    public void setGameObjectHover(){
        this.GetComponent<Image>().color = gray;
        TextMeshProUGUI[] allTexts = this.transform.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in allTexts)
        {
            text.color = white;
        }
    }

    // Reset component when button component is clicked
    private void resetButton(){
        this.GetComponent<Image>().color = black;
        TextMeshProUGUI[] allTexts = this.transform.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (var text in allTexts)
        {
            text.color = white;
        }
    }




    // Start is called before the first frame update
    void Start()
    {
        audioManager = AudioManager.instance;
        // A click sets the resting colors, and they stay until the next hover or selection event.
        GetComponent<Button>().onClick.AddListener(resetButton);
    }
}
