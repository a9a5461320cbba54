/*
 * In the mode flagged by Data.PortationMode, moves the move button, the steer buttons and the
 * steering wheel to their set anchors once at start. Otherwise it removes only this component and
 * leaves the controls where they are.
 */
using UnityEngine;

public class IconMoveForPortation : MonoBehaviour
{
    public GameObject MoveButton;
    public GameObject SteerButtons;
    public GameObject SteeringWheel;
	public Transform MovePosition_PortationPos;
	public Transform Sterring_PortationPos;
    public Transform SteeringWheel_PortationPos;

    void Start()
    {
            

        if (Data.PortationMode)
        {
            MoveButton.GetComponent<RectTransform>().transform.position = MovePosition_PortationPos.position;
            SteerButtons.GetComponent<RectTransform>().transform.position = Sterring_PortationPos.position;
            SteeringWheel.GetComponent<RectTransform>().transform.position = SteeringWheel_PortationPos.position;
        }
        else
        {
            Destroy(this);
        }
    }
	
	
}
