/*
 * Tracks whether this body touches a collider tagged groundTag. It sets isFlying and raises
 * groundEvent on each landing and each lift-off; listeners read isFlying to tell which one
 * happened.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public bool isFlying;
    public string groundTag;

    public event GroundChanged groundEvent;
    public delegate void GroundChanged();

    void OnCollisionEnter(Collision col)
    {

        // Compares tags exactly, so groundTag must match the ground's tag letter for letter.
        if (col.gameObject.tag.Equals(groundTag))
        {
			isFlying = false;
            if (groundEvent != null)
            {
                groundEvent();
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag.Equals(groundTag))
        {

			isFlying = true;

            if (groundEvent != null)
            {
                groundEvent();
            }
        }
    }
}
