/*
 * On each Fire1 press, casts a ray from the mouse up to 500 units, and if the first hit is on
 * layer 4, spawns the splash sound and splash objects at the hit point with this object's
 * rotation.
 */
using UnityEngine;

[System.Serializable]
public class ClickSplash : MonoBehaviour
{
    public GameObject splash;
    public GameObject splashSound;

    public virtual void Update()
    {
        if (Input.GetButtonDown("Fire1")) Click();
    }

    public virtual void Click()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        var hit = new RaycastHit();
        if (Physics.Raycast(ray, out hit, 500) && hit.collider.gameObject.layer == 4)
        {
            Object.Instantiate(splashSound, hit.point, transform.rotation);
            Object.Instantiate(splash, hit.point, transform.rotation);
        }
    }
}
