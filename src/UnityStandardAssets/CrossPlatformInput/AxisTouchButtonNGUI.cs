using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Touch button that drives a named virtual axis. Two buttons with the same axisName share one
    /// axis, usually with opposite axisValue.
    /// </summary>
    public class AxisTouchButtonNGUI : MonoBehaviour,IPointerUpHandler, IPointerDownHandler
        // A controller gameobject for the control pad, giving it the
        // functionality to act as a input direction controller.
    {

        public string axisName = "Horizontal"; // The name of the axis this control drives
        /// <summary>
        /// Target the axis moves toward while pressed, e.g. 1 for right and -1 for left.
        /// </summary>
        public float axisValue = 1f; // The current value of the direction input
        public float responseSpeed = 3f; // how fast the input responds to changes of direction.
        public float returnToCentreSpeed = 3f; // how fast the input returns to the centre when no direction is given.

        private AxisTouchButtonNGUI m_PairedWith; // Which button this one is attached to ( to detect when both are pressed)
        private CrossPlatformInputManager.VirtualAxis m_Axis; // A reference to the virtual axis as it is in the cross platform input

        // we use a reference to the actual axis so that if it is
        // changed by form elswhere in the cross platform input, this script still operates
        // correctly


        // Set up the button and the virtual axis
        private void OnEnable()
        {

            // The first button of a pair to be enabled registers the axis; the second reuses that
            // same instance.
            if (!CrossPlatformInputManager.AxisExists(axisName))
            {
                // if the axis doesn't exist create a new one in the cross platform input
                m_Axis = new CrossPlatformInputManager.VirtualAxis(axisName);
                CrossPlatformInputManager.RegisterVirtualAxis(m_Axis);
            }
            else
            {
                // if it does exist, find a reference to the versin the cross platform input
                m_Axis = CrossPlatformInputManager.VirtualAxisReference(axisName);
            }

            // find the button reference that this button is paired with
            FindPairedButton();
        }

        // finds its paired button, paired buttons need the same axis name, and there can only
        // be a pair of buttons per axis name.
        private void FindPairedButton()
        {
            // find the other button with the same axis name.
            AxisTouchButtonNGUI[] otherTouchButtons = FindObjectsOfType(typeof(AxisTouchButtonNGUI)) as AxisTouchButtonNGUI[];

            if (otherTouchButtons != null)
            {
                for (int k = 0; k < otherTouchButtons.Length; k++)
                {
                    // If several other buttons share the name, the last match found is kept.
                    if (otherTouchButtons[k].axisName == axisName && otherTouchButtons[k] != this)
                    {
                        m_PairedWith = otherTouchButtons[k];
                    }
                }
				
            }
        }

        // The virtual axis is removed when the touch control is disabled.
        private void OnDisable()
        {
            // Both buttons of a pair hold the same axis instance, so disabling either one removes
            // it for both.
            m_Axis.Remove();
        }

        public void OnPointerDown(PointerEventData data)
        {
            Move();
        }

        public void OnPointerUp(PointerEventData data)
        {
            Stop();
        }

		/// <summary>
		/// Press/release message form, routed to the same Move and Stop as the pointer events.
		/// </summary>
		void OnPress(bool isPress)
		{
			if (isPress) {
				Move ();
			} else {
				Stop ();
			}
		}

        /// <summary>
        /// Runs once per event, not every frame. Each call moves the axis by at most
        /// responseSpeed*deltaTime, e.g. 3*0.02 = 0.06 toward axisValue.
        /// </summary>
        private void Move()
        // called when the incoming input has indicated a direction.
        {

            // if the axis no longer has a paired object ( via destruction or disable)
            // the method tries to find a new object again.
            if (m_PairedWith == null)
            {
                FindPairedButton();
            }
            // update the own virtual axis position
            m_Axis.Update(Mathf.MoveTowards(m_Axis.GetValue, axisValue, responseSpeed*Time.deltaTime));
        }

        /// <summary>
        /// On release the axis takes one step of at most returnToCentreSpeed*deltaTime toward 0.
        /// </summary>
        private void Stop()
        // called when theres no input given.
        {
            // update the virtual axis position
            m_Axis.Update(Mathf.MoveTowards(m_Axis.GetValue, 0, returnToCentreSpeed*Time.deltaTime));
        }

    }
}
