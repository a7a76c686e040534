/*
 * Calls GameManager.Init from Awake and, each frame, maps keys A to E to popup and level actions
 * for quick testing in the editor or on a keyboard.
 */
using Figure;
using Velrafen;
using Singleton;
using UnityEngine;

public class Main : MonoBehaviour
{
    private void Awake()
    {
        GameManager.Instance.Init();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            // A opens the FanGiftBag support popup with no extra argument, while B passes 3. D and
            // E both call OpenRed(0).
            PopupManager.Instance.OpenSupport(PopType.FanGiftBag);
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            PopupManager.Instance.OpenSupport(PopType.FanGiftBag,3);
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FigureManager.Instance.ItemAddLevel(Consts.first_star_id, 100);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            PopupManager.Instance.OpenRed(0);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            PopupManager.Instance.OpenRed(0);
        }
    }
}
