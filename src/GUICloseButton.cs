/*
 * Closes targetPanel on click, through CloseUI(true) on its IBaseUI component if it has one, or
 * else by deactivating the GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUICloseButton : MonoBehaviour,IPointerClickHandler {

    public GameObject targetPanel;

    IBaseUI panel;

    public void OnPointerClick(PointerEventData eventData)
    {

        if (panel != null)
        {
            panel.CloseUI(true);
        }
        else if (targetPanel != null)
        {
            if (panel == null)
            {
                // The component is looked up once and cached; when none exists, the lookup repeats
                // on every click.
                panel = targetPanel.GetComponent(typeof(IBaseUI)) as IBaseUI;
            }
            if (panel != null)
            {
                panel.CloseUI(true);
            }
            else
            {
                targetPanel.SetActive(false);
            }
        }
    }

}
