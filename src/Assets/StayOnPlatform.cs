/*
 * Parents the object named "Charakter" to this platform while it is inside the trigger and
 * unparents it on exit, so it moves along with the platform.
 */
using UnityEngine;

public class StayOnPlatform : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Charakter")
        {
            collision.gameObject.transform.SetParent(transform);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        
        if (collision.gameObject.name == "Charakter")
            {
                collision.gameObject.transform.SetParent(null);
            }
    }
}
