/*
 * Writes each string passed to CallFromAndorid to the Unity log.
 */
using UnityEngine;

public class AndroidNative : MonoBehaviour
{

    public AndroidNative()
    {
    }

    public void CallFromAndorid(string message)
    {
        Debug.Log(message);
    }
}
