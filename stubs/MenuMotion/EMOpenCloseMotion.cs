// Replacement of the EMOpenCloseMotion panel-motion asset, written from its callers here: opening shows the
// panel and closing hides it, with no animation.
using UnityEngine;

public class EMOpenCloseMotion : MonoBehaviour
{
    public void Open(bool immediate) { gameObject.SetActive(true); }
    public void Close(bool immediate) { gameObject.SetActive(false); }
}
