/*
 * Unity component whose Start and Update hooks are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerStats : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
