/*
 * Component whose Start and Update hooks are empty.
 */
using UnityEngine;

[System.Serializable]
public class ConnectGui : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
