/*
 * Shows or hides its own GameObject; Init does nothing.
 */
using UnityEngine;

public class PopBase : MonoBehaviour
{
    public void Init()
    {
    }
    public void OnOpen()
    {
        gameObject.SetActive(true);
    }
    public void OnClose()
    {
        gameObject.SetActive(false);
    }
}
