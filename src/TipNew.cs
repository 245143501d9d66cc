/*
 * Shows a tip popup after an optional start delay, and with showOnce set only until a PlayerPrefs
 * flag for its TipID is stored. Start hides and shrinks the popup. CountStartDelay waits, then
 * ShowTip disables the ball's DragBall component and enables the animator. Close fires the
 * animator's close trigger and re-enables dragging half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TipNew : MonoBehaviour {

    public GameObject TipObject;
    public Animator TipAnim;
    private GameObject DragBall;
    public GameObject Default;

    public float StartDelay;

    [Header("Set the ID if show Once")]
    public bool showOnce;
    public int TipID;

    void Start()
    {
        if (TipObject.activeSelf)
        {
            TipObject.SetActive(false);
        }

        TipAnim = GetComponent<Animator>();
        TipAnim.enabled = false;


        TipObject.transform.localScale = new Vector3(0f,0f,0f);

        DragBall = GameObject.Find("Ball");
        Default = GameObject.Find("default");
       
        // A missing key reads as 0, so a tip whose flag was never stored counts as not yet shown.
        int DoneShow = PlayerPrefs.GetInt("HasBeenShowed" + TipID.ToString());
        if (!showOnce || DoneShow == 0)
        {
            // A zero delay activates the object directly and skips ShowTip, so the ball stays
            // draggable and no shown flag is stored.
            if (StartDelay == 0)
            {
                TipObject.SetActive(true);
            }
            else
            {
                StartCoroutine("CountStartDelay");
            }
        }
    }

    IEnumerator CountStartDelay()
    {
        yield return new WaitForSeconds(StartDelay);
        StartCoroutine("ShowTip");
    }

    IEnumerator ShowTip()
    {
        if (DragBall != null)
        {
            DragBall.GetComponent<DragBall>().enabled = false;
        }
        TipObject.SetActive(true);
        TipAnim.enabled = true;
        if (showOnce)
        {
            // The flag is written when the tip appears, not when it closes, so a tip that is never
            // closed still counts as shown.
            PlayerPrefs.SetInt("HasBeenShowed" + TipID.ToString(), 1);
        }
        yield return new WaitForSeconds(0.25f);
    }

    public IEnumerator CloseTipPopUp()
    {
        yield return new WaitForSeconds(0.5f);
        if (DragBall != null)
        {
            DragBall.GetComponent<DragBall>().enabled = true;
        }
    }

    public void Close()
    {
        TipAnim.SetTrigger("Close");
        StartCoroutine("CloseTipPopUp");
    }

}
