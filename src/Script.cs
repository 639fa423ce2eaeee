/*
 * Scales a carousel button by its horizontal distance from the screen centre each physics step:
 * 0.6 at the edges and 0.9 at the centre. Crossing a scale of 0.67 hides or shows its inner
 * content and reports the shift, left or right by side, to Buttons_order_Menu on ContentObject.
 * Large buttons are moved to the end of the sibling order, and small ones to the start.
 */
using UnityEngine;


public class Script : MonoBehaviour
{
    public float variable;
    public float LeftCorner;
    public float RightCorner;
    public GameObject InnerObjects;
    public GameObject ContentObject;
    public UnityEngine.UI.Image GameImage;
    public UnityEngine.UI.Text GameTitle;
    public int ButtonId;
    public int deltaSize = 1;
    public float max = 260f;
    public Vector3 deltaSizeObject = new Vector3(0.6f , 0.6f  , 0.6f);

    public float DeltaSizeUp;
    public float DeltaSizeDown;

    // Start is called before the first frame update
    void Start()
    {
        variable = 0;
        // Start replaces the inspector values with values from the screen size, so max is half the
        // screen width.
        max = Screen.width / 2;
        LeftCorner = 0;
        RightCorner = Screen.width;
        DeltaSizeUp = 0.88f; 
        DeltaSizeDown = 0.7f; 

    }
    
    void FixedUpdate()
    {
        // The check reads the scale written on the previous step. A scale of 0.67 matches a centre
        // factor of about 0.23, or about 126 px from the edge on a 1080 px screen. The activeSelf
        // test means each crossing reports only once.
        if( GetComponent<RectTransform>().localScale.x < 0.67f  && InnerObjects.activeSelf == true){

            // A button exactly at the centre reports no shift, although its content is still
            // hidden.
            if(transform.position.x < Screen.width / 2){
                ContentObject.GetComponent<Buttons_order_Menu>().ButtonShiftLeft(GameImage.sprite , GameTitle.text , ButtonId);
            }else if(transform.position.x > Screen.width / 2){
                ContentObject.GetComponent<Buttons_order_Menu>().ButtonShiftRight(GameImage.sprite , GameTitle.text , ButtonId);
            }

            InnerObjects.SetActive(false);

        }else if(GetComponent<RectTransform>().localScale.x > 0.67f && InnerObjects.activeSelf == false){

            InnerObjects.SetActive(true);

            if(transform.position.x < Screen.width / 2){
                ContentObject.GetComponent<Buttons_order_Menu>().ButtonShiftLeftReverse(GameImage.sprite , GameTitle.text , ButtonId);
            }else if(transform.position.x > Screen.width / 2){
                ContentObject.GetComponent<Buttons_order_Menu>().ButtonShiftRightReverse(GameImage.sprite , GameTitle.text , ButtonId);
            }

        }

        // The factor rises from 0 at the left edge to 1 at the centre and falls back on the right.
        // For example, on a 1080 px screen, x = 270 gives 0.5 and a scale of 0.75.
        if (transform.position.x <= max)
        {
            variable = transform.position.x / max;
            // Positions at or past an edge keep the previous scale.
            if (variable > 0)
            {
                deltaSizeObject = Vector3.Lerp(new Vector3(0.6f , 0.6f  , 0.6f), new Vector3(0.9f , 0.9f  , 0.9f), variable);
            }
        }
        else if (transform.position.x > max)
        {

            variable = (RightCorner - transform.position.x) / max;
            if (variable > 0)
            {
                deltaSizeObject = Vector3.Lerp(new Vector3(0.6f , 0.6f  , 0.6f), new Vector3(0.9f , 0.9f  , 0.9f), variable);
            }

        }

        GetComponent<RectTransform>().localScale =  deltaSizeObject;

        // The scale must be above 0.88, a factor of about 0.93, to be brought to the top of the
        // draw order. Below 0.7 it goes to the bottom.
        if(deltaSizeObject.x > DeltaSizeUp){
            GetComponent<RectTransform>().SetAsLastSibling();
        }else if(deltaSizeObject.x < DeltaSizeDown){
            GetComponent<RectTransform>().SetAsFirstSibling();
        }

    }

}
