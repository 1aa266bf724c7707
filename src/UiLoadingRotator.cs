/*
 * Spins its object about the Z axis at rotationSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiLoadingRotator : MonoBehaviour
{
    public float rotationSpeed = 180f;

    public float rotation = 0f;

    void Update ()
    {
        rotation += rotationSpeed * Time.deltaTime;
        transform.eulerAngles = new Vector3(0, 0, rotation);
    }
}
