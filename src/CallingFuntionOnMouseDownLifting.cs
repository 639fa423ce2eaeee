/*
 * Drives a hold-to-repeat button. Pressing starts one of two coroutines, and releasing stops it by
 * name. While held, the coroutine calls a step method on the Man object, waits, and then starts a
 * fresh copy of itself by name, so the step repeats until release. Profile picks setSkillstBars as
 * the target; otherwise liftMenager is the target. addBtton picks the increase or the decrease
 * direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
// Required when using Event data.

public class CallingFuntionOnMouseDownLifting : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject Man ;
    public bool addBtton;
    public bool Profile;
    public AudioSource Click;

    void Start()
    {
        // Looks up the click sound by the object name "click"; both coroutines play it.
        Click = GameObject.Find("click").GetComponent<AudioSource>();
    }

    //Do this when the mouse is clicked over the selectable object.
    public void OnPointerDown(PointerEventData eventData)
    {
        if(addBtton){
            StartCoroutine("IncreasingWeight");
        }else{
            StartCoroutine("DecreasingWeight");
        }
    }

    //Do this when the mouse click on this selectable UI object is released.
    public void OnPointerUp(PointerEventData eventData)
    {
        if(addBtton){
            // Stopping by name works only because both coroutines are always started by string.
            // The copy that each iteration starts for itself is stopped as well.
            StopCoroutine("IncreasingWeight");
        }else{
            StopCoroutine("DecreasingWeight");
        }
    }

     IEnumerator IncreasingWeight()
    {
        // A 0.01 s wait resumes on the next frame at usual frame rates, so skill bars rise about
        // once per frame. Weight changes once every 0.3 s.
        if(Profile){
            Man.GetComponent<setSkillstBars>().UpButton(); 
            yield return new WaitForSeconds(0.01f);            
        }else{
            Man.GetComponent<liftMenager>().addingWeight();
            yield return new WaitForSeconds(0.3f);
            Click.Play();
        }
        // The next iteration starts from the end of this one, so one chain runs at a time for each
        // press.
        StartCoroutine("IncreasingWeight");
    }

    IEnumerator DecreasingWeight()
    {
        // Unlike the increase path, the click plays before each step rather than after the wait.
        Click.Play();
        if(Profile)
        {
            Man.GetComponent<setSkillstBars>().DownButton();    
            yield return new WaitForSeconds(0.1f);            
        }else{
            Man.GetComponent<liftMenager>().removeWeight();
            yield return new WaitForSeconds(0.3f);            
        }
        StartCoroutine("DecreasingWeight");
    }
}
