/*
 * Drives the poster animation from pointer events. Entering the UI element sets the PosterToggle
 * animator float to 1, and leaving sets it to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PosterMovementUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        anim.SetFloat("PosterToggle", 1);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        anim.SetFloat("PosterToggle", 0);
    }
}
