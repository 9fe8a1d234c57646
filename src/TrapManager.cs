/*
 * Counts the player's traps and places one where a double tap or double click hits scene geometry.
 * AddTraps tops up the count from outside, and every change rewrites the label and makes it pop.
 */
using UnityEngine;

public class TrapManager : MonoBehaviour {
    public int trapCount;
    public GameObject UiIndicator;
    public float doubleClickTime;

    private float lastClickTime = 0.0f;
    private float deltaClick= 0.0f;
    private float currentClick= 0.0f;

    public GameObject Trap;

    Vector3 lastMousePos = Vector3.zero;
    bool doClick = true;


    // Use this for initialization
    void Start()
    {
        UiIndicator.GetComponent<UILabel>().text = trapCount + string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began ))
        {
            // With no traps left, presses are ignored completely and lastClickTime is not updated.
            if (trapCount <= 0)
            {
                return;
            }

            // The second press counts only if it lands within 15 pixels of the previous one.
            doClick = !(Vector3.Distance(Input.mousePosition, lastMousePos) > 15.0f);
            lastMousePos = Input.mousePosition;


            currentClick = Time.timeSinceLevelLoad;
            deltaClick = currentClick - lastClickTime;
            // With doubleClickTime set to 0.3, presses at 1.0 and 1.2 seconds place a trap. Since
            // lastClickTime moves on each time, a quick third press places another.
            if ((deltaClick <= doubleClickTime) && doClick)
            {
                OnDoubleClick();
            }

            lastClickTime = currentClick;

        }
    }

    public void AddTraps(int num)
    {
        trapCount += num;
        UiIndicator.GetComponent<UILabel>().text = trapCount + string.Empty;
        UiIndicator.GetComponent<NumberPop>().Pop();
    }

    private void OnDoubleClick()
    {
        trapCount--;
        UiIndicator.GetComponent<UILabel>().text = trapCount + string.Empty;
        UiIndicator.GetComponent<NumberPop>().Pop();

        Debug.Log("double click");
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The trap appears at the first collider the ray through the pointer hits.
        if (Physics.Raycast(ray, out hit))
        {
            Instantiate(Trap, hit.point, Quaternion.identity);
        }
    }
}
