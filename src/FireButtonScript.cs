/*
 * Forwards the fire button click to GameManager.triggerFclicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireButtonScript : MonoBehaviour
{
    public void clickFireBtn()
    {
        GameManager.triggerFclicked();
    }
}
